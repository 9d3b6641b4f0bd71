/* Stand-in for the invoicing service library fgOrderPro.dll. The service is started with the
 * plugged device's parameters, checked against the device file (getCert.c's CheckPassword, built
 * into this library too), and talks back through the two callbacks it is given, as JSON
 * {code,message,type}. The permission query is a licence check: it always answers "not activated".
 * The device lock: a real named lock, shared by the threads of this process (a binary semaphore)
 * and with other processes (flock on /tmp/<name>.lock). Unlocking a lock that is not held does
 * nothing, as the callers unlock without having locked; a lock left by a thread that was aborted
 * before its unlock is taken over after 10 seconds. */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <string.h>
#include <semaphore.h>
#include <stdio.h>
#include <sys/file.h>
#include <time.h>
#include <unistd.h>

static sem_t lock_sem;
static int lock_fd = -1;

int OnCreateEventLock(const char *name)
{
    char path[256];
    if (lock_fd >= 0) return 0;
    snprintf(path, sizeof path, "/tmp/%s.lock", name);
    lock_fd = open(path, O_RDWR | O_CREAT, 0666);
    sem_init(&lock_sem, 0, 1);
    return lock_fd >= 0 ? 0 : -1;
}

int OnEventLock(void)
{
    if (lock_fd < 0) return -1;
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += 10;
    /* a signal (the runtime's collector uses them) cuts the wait short: wait again */
    while (sem_timedwait(&lock_sem, &until) != 0 && errno == EINTR)
        ;
    flock(lock_fd, LOCK_EX);
    return 0;
}

int OnEventUnLock(void)
{
    int value;
    if (lock_fd < 0 || sem_getvalue(&lock_sem, &value) != 0 || value > 0) return 0;
    flock(lock_fd, LOCK_UN);
    sem_post(&lock_sem);
    return 0;
}

typedef int (*CallBack)(const char *msg);
static CallBack on_message, on_dialog;

int CheckPassword(const char *nsrsbh, const char *name, const char *pwd);

/* The string value of "key" in a flat JSON object, "" when absent. */
static void json_value(const char *json, const char *key, char *out, size_t size)
{
    char pattern[64];
    size_t n = 0;
    snprintf(pattern, sizeof pattern, "\"%s\":\"", key);
    const char *p = strstr(json, pattern);
    if (p)
        for (p += strlen(pattern); *p && *p != '"' && n + 1 < size; p++) {
            if (*p == '\\' && p[1]) p++;
            out[n++] = *p;
        }
    out[n] = 0;
}

/* 0 = the 51 assistant is installed, where the program installs it; -3 = it is not. */
int OnHX51Check(void)
{
    return access("../software/51发票助手.exe", F_OK) == 0 ? 0 : -3;
}

int OnQueryEnterprise(const char *param, char *response, char *attach)
{
    char cxfs[8], sptype[8];
    json_value(param, "cxfs", cxfs, sizeof cxfs);
    json_value(param, "sptype", sptype, sizeof sptype);
    attach[0] = 0;
    if (strcmp(cxfs, "1") == 0)
        sprintf(response, "{\"SKSBDM\":\"%s\",\"KTZT\":\"0\"}", sptype[0] == '1' ? "SKP" : sptype[0] == '2' ? "UKEY" : "51ZJ");
    else
        strcpy(response, "{\"responseStatus\":{\"code\":\"009668\",\"message\":\"未开通销项开票服务\"}}");
    return 0;
}

/* Activating the paid package: always "not registered". */
int OnQueryRegister(const char *param, char *response, char *attach)
{
    response[0] = 0;
    strcpy(attach, "未注册开票组件");
    return 1;
}

static void *report_ready(void *arg)
{
    usleep(500000);
    CallBack message = on_message;
    if (message) message("{\"code\":\"0000\",\"message\":\"开票服务已就绪\",\"type\":\"1\"}");
    return NULL;
}

/* Starts the service for the plugged device: -1 when the device is not there or a password is
 * wrong (told through the dialog callback first). */
int OnStartUp(const char *param, CallBack message, CallBack dialog)
{
    char nsrsbh[64], sptype[8], cerpwd[128], sppwd[128];
    json_value(param, "nsrsbh", nsrsbh, sizeof nsrsbh);
    json_value(param, "sptype", sptype, sizeof sptype);
    json_value(param, "cerpwd", cerpwd, sizeof cerpwd);
    json_value(param, "sppwd", sppwd, sizeof sppwd);
    int cert = cerpwd[0] ? CheckPassword(nsrsbh, "CERPWD", cerpwd) : 0;
    int sp = sptype[0] != '0' ? CheckPassword(nsrsbh, "SPPWD", sppwd) : 0;
    if (cert == -2 || sp == -2) return -1;
    if (cert != 0 || sp != 0) {
        dialog(cert != 0 ? "{\"code\":\"E870001\",\"message\":\"证书口令错误\",\"type\":\"0\"}"
                         : "{\"code\":\"E870001\",\"message\":\"税盘密码错误\",\"type\":\"0\"}");
        return -1;
    }
    on_message = message;
    on_dialog = dialog;
    pthread_t t;
    pthread_create(&t, NULL, report_ready, NULL);
    pthread_detach(t);
    return 0;
}

int OnStopUp(void)
{
    on_message = on_dialog = NULL;
    return 0;
}
