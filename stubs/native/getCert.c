/* Stand-in for the tax device library getCert.dll. A plugged device is one plain key=value file in
 * the layout's devices/ folder (../devices from bin/): plugging in = the file appears, unplugging =
 * it goes. Keys: NSRSBH (taxpayer number), QYNAME (name), SPBH (device number), SPTYPE (0 金税盘,
 * 1 税控盘, 2 UKEY), FJH (extension), SWJGDM (tax office code), CERPWD, SPPWD, PTPWD (passwords). */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define DEVICE_DIR "../devices"

static char *put_json(char *out, const char *s)
{
    *out++ = '"';
    for (; *s; s++) {
        if (*s == '"' || *s == '\\') *out++ = '\\';
        *out++ = *s;
    }
    *out++ = '"';
    return out;
}

/* Counts the plugged devices and lists them as a JSON array of objects, passwords left out. */
int EnumDevice(char *devList)
{
    DIR *dir = opendir(DEVICE_DIR);
    struct dirent *e;
    char path[512], line[512], *p = devList;
    int n = 0;
    *p++ = '[';
    while (dir && (e = readdir(dir)) != NULL) {
        if (e->d_name[0] == '.') continue;
        snprintf(path, sizeof path, "%s/%s", DEVICE_DIR, e->d_name);
        FILE *f = fopen(path, "r");
        if (!f) continue;
        if (n++) *p++ = ',';
        *p++ = '{';
        int keys = 0;
        while (fgets(line, sizeof line, f)) {
            line[strcspn(line, "\r\n")] = 0;
            char *eq = strchr(line, '=');
            if (!eq) continue;
            *eq = 0;
            size_t k = strlen(line);
            if (k >= 3 && strcmp(line + k - 3, "PWD") == 0) continue;
            if (keys++) *p++ = ',';
            p = put_json(p, line);
            *p++ = ':';
            p = put_json(p, eq + 1);
        }
        *p++ = '}';
        fclose(f);
    }
    if (dir) closedir(dir);
    *p++ = ']';
    *p = 0;
    return n;
}

#define RETRIES 5

/* Checks a password of the plugged device of taxpayer nsrsbh (name: CERPWD or SPPWD) and counts
 * the wrong tries in the device file (<name>_RETRY, 5 allowed); a right one resets the count.
 * 0 = right, N > 0 = wrong with N tries left, -1 = locked, -2 = no such device. */
int CheckPassword(const char *nsrsbh, const char *name, const char *pwd)
{
    DIR *dir = opendir(DEVICE_DIR);
    struct dirent *e;
    char path[512], lines[64][512], want[128], retry_key[128];
    int result = -2;
    snprintf(want, sizeof want, "NSRSBH=%s", nsrsbh);
    snprintf(retry_key, sizeof retry_key, "%s_RETRY=", name);
    while (dir && result == -2 && (e = readdir(dir)) != NULL) {
        if (e->d_name[0] == '.') continue;
        snprintf(path, sizeof path, "%s/%s", DEVICE_DIR, e->d_name);
        FILE *f = fopen(path, "r");
        if (!f) continue;
        int n = 0, mine = 0, retry_line = -1, left = RETRIES;
        const char *stored = "";
        while (n < 64 && fgets(lines[n], sizeof lines[n], f)) {
            lines[n][strcspn(lines[n], "\r\n")] = 0;
            if (strcmp(lines[n], want) == 0) mine = 1;
            if (strncmp(lines[n], name, strlen(name)) == 0 && lines[n][strlen(name)] == '=') stored = lines[n] + strlen(name) + 1;
            if (strncmp(lines[n], retry_key, strlen(retry_key)) == 0) { retry_line = n; left = atoi(lines[n] + strlen(retry_key)); }
            n++;
        }
        fclose(f);
        if (!mine) continue;
        if (left <= 0) result = -1;
        else if (strcmp(stored, pwd) == 0) left = RETRIES, result = 0;
        else result = --left > 0 ? left : -1;
        if (retry_line < 0) retry_line = n++;
        snprintf(lines[retry_line], sizeof lines[retry_line], "%s%d", retry_key, left);
        f = fopen(path, "w");
        for (int i = 0; f && i < n; i++) fprintf(f, "%s\n", lines[i]);
        if (f) fclose(f);
    }
    if (dir) closedir(dir);
    return result;
}

/* The values of key in the plugged device file of taxpayer nsrsbh, one per line (a key may repeat,
 * as the invoices XXFP and JXFP do). Returns how many, or -1 when no such device is plugged. */
int ReadDeviceValues(const char *nsrsbh, const char *key, char values[][512], int max)
{
    DIR *dir = opendir(DEVICE_DIR);
    struct dirent *e;
    char path[512], line[512], want[128];
    int n = -1;
    snprintf(want, sizeof want, "NSRSBH=%s", nsrsbh);
    while (dir && n < 0 && (e = readdir(dir)) != NULL) {
        if (e->d_name[0] == '.') continue;
        snprintf(path, sizeof path, "%s/%s", DEVICE_DIR, e->d_name);
        FILE *f = fopen(path, "r");
        if (!f) continue;
        int found = 0, count = 0;
        while (fgets(line, sizeof line, f)) {
            line[strcspn(line, "\r\n")] = 0;
            if (strcmp(line, want) == 0) found = 1;
            if (strncmp(line, key, strlen(key)) == 0 && line[strlen(key)] == '=' && count < max)
                strcpy(values[count++], line + strlen(key) + 1);
        }
        fclose(f);
        if (found) n = count;
    }
    if (dir) closedir(dir);
    return n;
}
