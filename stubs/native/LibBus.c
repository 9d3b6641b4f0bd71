/* Stand-in for the sales data platform library LibBus.dll. The platform is the layout's platform/
 * folder: registrations in platform/register/<taxno>, uploaded sales invoices appended to
 * platform/sales/<taxno>.txt, heartbeats to platform/heart.log, error reports to
 * platform/error.log. The invoices come from the plugged device file (XXFP=FPDM,FPHM,...), and what
 * is uploaded is recorded in DATA_SALES_UPLOAD of ../fg4600.dll, so a collection only sends what
 * the table doesn't hold yet. 0 = success, below zero = failure with result holding why. */
#include <sqlite3.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#define PLATFORM "../platform"
#define DB "../fg4600.dll"
#define COLLECT_COMPLETE 1
#define COLLECT_INCREASE 2

typedef int (*SalesBack)(double rate);

int ReadDeviceValues(const char *nsrsbh, const char *key, char values[][512], int max);

static void now(char *buf, size_t size)
{
    time_t t = time(NULL);
    strftime(buf, size, "%Y-%m-%d %H:%M:%S", localtime(&t));
}

static FILE *platform_file(const char *folder, const char *name, const char *mode)
{
    char path[512];
    mkdir(PLATFORM, 0755);
    snprintf(path, sizeof path, "%s/%s", PLATFORM, folder);
    mkdir(path, 0755);
    snprintf(path, sizeof path, "%s/%s/%s", PLATFORM, folder, name);
    return fopen(path, mode);
}

/* Registers the taxpayer with the platform. */
int RegTaxno(const char *nsrsbh, const char *qyname, char *msg)
{
    msg[0] = 0;
    if (!nsrsbh || !nsrsbh[0]) {
        strcpy(msg, "纳税人识别号为空，无法注册数据平台");
        return -1;
    }
    FILE *f = platform_file("register", nsrsbh, "a");
    if (!f) return -1;
    fclose(f);
    return 0;
}

/* Registers the device; its registration code is ZC + the device number. */
int Register_zcpt(const char *nsrsbh, const char *spbh, char *zcm, char *result)
{
    result[0] = 0;
    FILE *f = platform_file("register", nsrsbh, "w");
    if (!f || !spbh || !spbh[0]) {
        strcpy(result, "注册数据平台失败");
        if (f) fclose(f);
        return -1;
    }
    sprintf(zcm, "ZC%s", spbh);
    fprintf(f, "%s\n", zcm);
    fclose(f);
    return 0;
}

static int count_rows(sqlite3 *db, const char *nsrsbh, const char *spbh, const char *fpdm, const char *fphm)
{
    sqlite3_stmt *st;
    int n = 0;
    sqlite3_prepare_v2(db, fpdm ? "select count(*) from DATA_SALES_UPLOAD where NSRSBH=? and SPH=? and FPDM=? and FPHM=?"
                                : "select count(*) from DATA_SALES_UPLOAD where NSRSBH=? and SPH=?", -1, &st, NULL);
    sqlite3_bind_text(st, 1, nsrsbh, -1, SQLITE_STATIC);
    sqlite3_bind_text(st, 2, spbh, -1, SQLITE_STATIC);
    if (fpdm) {
        sqlite3_bind_text(st, 3, fpdm, -1, SQLITE_STATIC);
        sqlite3_bind_text(st, 4, fphm, -1, SQLITE_STATIC);
    }
    if (sqlite3_step(st) == SQLITE_ROW) n = sqlite3_column_int(st, 0);
    sqlite3_finalize(st);
    return n;
}

/* COLLECT_COMPLETE when nothing was uploaded yet for this device (a full collection comes next),
 * else COLLECT_INCREASE. */
int is_complete(const char *nsrsbh, const char *spbh, char *detail)
{
    sqlite3 *db;
    detail[0] = 0;
    if (sqlite3_open(DB, &db) != SQLITE_OK) return -1;
    int n = count_rows(db, nsrsbh, spbh, NULL, NULL);
    sqlite3_close(db);
    sprintf(detail, "%d", n);
    return n == 0 ? COLLECT_COMPLETE : COLLECT_INCREASE;
}

/* Uploads the device's sales invoices not uploaded yet, reporting the percentage done. */
int SalesCollect(const char *nsrsbh, const char *spbh, const char *zcm, SalesBack progress, char *result, char *msg)
{
    static char invoices[256][512];
    sqlite3 *db;
    char time_now[32];
    result[0] = msg[0] = 0;
    int n = ReadDeviceValues(nsrsbh, "XXFP", invoices, 256);
    if (n < 0) {
        strcpy(result, "未检测到税盘，销项发票上传失败");
        return -1;
    }
    if (!zcm || !zcm[0]) {
        strcpy(result, "未注册数据平台，销项发票上传失败");
        return -1;
    }
    if (sqlite3_open(DB, &db) != SQLITE_OK) return -1;
    sqlite3_busy_timeout(db, 5000);
    char name[128];
    snprintf(name, sizeof name, "%s.txt", nsrsbh);
    FILE *out = platform_file("sales", name, "a");
    now(time_now, sizeof time_now);
    for (int i = 0; i < n; i++) {
        char fpdm[64] = "", fphm[64] = "";
        sscanf(invoices[i], "%63[^,],%63[^,]", fpdm, fphm);
        if (count_rows(db, nsrsbh, spbh, fpdm, fphm) == 0) {
            sqlite3_stmt *st;
            sqlite3_prepare_v2(db, "insert into DATA_SALES_UPLOAD(NSRSBH,SPH,FPDM,FPHM,UPLOADLASTTIME) values(?,?,?,?,?)", -1, &st, NULL);
            sqlite3_bind_text(st, 1, nsrsbh, -1, SQLITE_STATIC);
            sqlite3_bind_text(st, 2, spbh, -1, SQLITE_STATIC);
            sqlite3_bind_text(st, 3, fpdm, -1, SQLITE_STATIC);
            sqlite3_bind_text(st, 4, fphm, -1, SQLITE_STATIC);
            sqlite3_bind_text(st, 5, time_now, -1, SQLITE_STATIC);
            sqlite3_step(st);
            sqlite3_finalize(st);
            fprintf(out, "%s\n", invoices[i]);
        }
        if (progress) progress(100.0 * (i + 1) / n);
    }
    if (n == 0 && progress) progress(100.0);
    fclose(out);
    sqlite3_close(db);
    return 0;
}

int Heart(const char *nsrsbh, const char *type)
{
    char t[32];
    FILE *f = platform_file("", "heart.log", "a");
    if (!f) return -1;
    now(t, sizeof t);
    fprintf(f, "%s %s %s\n", t, nsrsbh ? nsrsbh : "", type);
    fclose(f);
    return 0;
}

int ErrorUpload(const char *where, const char *message, const char *nsrsbh)
{
    char t[32];
    FILE *f = platform_file("", "error.log", "a");
    if (!f) return -1;
    now(t, sizeof t);
    fprintf(f, "%s %s %s %s\n", t, nsrsbh ? nsrsbh : "", where, message);
    fclose(f);
    return 0;
}
