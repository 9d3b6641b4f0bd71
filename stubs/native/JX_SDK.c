/* Stand-in for the purchase data platform library JX_SDK.dll. It checks the certificate password
 * against the plugged device file (getCert.c's CheckPassword, built in) and the platform password
 * against its PTPWD. Tokens go to the layout's platform/token/<taxno>; the comprehensive service
 * platform's purchase invoices come from the device file (JXFP=FPDM,FPHM,...) and are recorded in
 * DATA_INPUT_UPLOAD of ../fg4600.dll. Progress goes to the callback as {"key":...,"value":...},
 * increments adding up to 100; "EXCEPTION" reports an invoice that can't be read. */
#include <sqlite3.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#define PLATFORM "../platform"
#define DB "../fg4600.dll"
#define PTKL_FAIL "平台密码为空或错误"

typedef int (*CallBack)(const char *msg);

int CheckPassword(const char *nsrsbh, const char *name, const char *pwd);
int ReadDeviceValues(const char *nsrsbh, const char *key, char values[][512], int max);

/* 0 when both passwords are right (result left empty); else the reason is in result. */
static int check_passwords(const char *taxno, const char *cerpwd, const char *ptpwd, char *result)
{
    char stored[1][512];
    result[0] = 0;
    if (ReadDeviceValues(taxno, "PTPWD", stored, 1) < 0) {
        strcpy(result, "税控设备未连接");
        return -1;
    }
    if (CheckPassword(taxno, "CERPWD", cerpwd ? cerpwd : "") != 0) {
        strcpy(result, "证书口令错误");
        return -1;
    }
    if (!ptpwd || !ptpwd[0] || strcmp(stored[0], ptpwd) != 0) {
        strcpy(result, PTKL_FAIL);
        return -9911;
    }
    return 0;
}

static void report(CallBack callback, const char *key, const char *value)
{
    char msg[600];
    snprintf(msg, sizeof msg, "{\"key\":\"%s\",\"value\":\"%s\"}", key, value);
    if (callback) callback(msg);
}

/* 0 = a new token uploaded, 1 = the token uploaded before is still valid (tokenType 02),
 * -9911 = the platform password is empty or wrong, -1 = another error (result says which). */
int Token(const char *taxno, const char *cerpwd, const char *ptpwd, const char *tokenType, char *result)
{
    char path[512];
    struct stat st;
    int ret = check_passwords(taxno, cerpwd, ptpwd, result);
    if (ret != 0) return ret;
    mkdir(PLATFORM, 0755);
    mkdir(PLATFORM "/token", 0755);
    snprintf(path, sizeof path, PLATFORM "/token/%s", taxno);
    if (strcmp(tokenType, "02") == 0 && stat(path, &st) == 0) return 1;
    FILE *f = fopen(path, "w");
    if (!f) return -1;
    fprintf(f, "TK%s%ld\n", taxno, (long)time(NULL));
    fclose(f);
    return 0;
}

int fpdk_zhfw_init(char *result)
{
    result[0] = 0;
    return 0;
}

int fpdk_zhfw_taxinfo(const char *area, const char *taxno, const char *cerpwd, const char *ptpwd, const char *splx, char *result, CallBack callback)
{
    int ret = check_passwords(taxno, cerpwd, ptpwd, result);
    if (ret == 0) report(callback, "taxinfo", "10");
    return ret;
}

int fpdk_zhfw_invoice(const char *area, const char *taxno, const char *cerpwd, const char *ptpwd, const char *splx, char *result, CallBack callback)
{
    static char invoices[256][512];
    sqlite3 *db;
    char value[32];
    int ret = check_passwords(taxno, cerpwd, ptpwd, result);
    if (ret != 0) return ret;
    int n = ReadDeviceValues(taxno, "JXFP", invoices, 256);
    if (sqlite3_open(DB, &db) != SQLITE_OK) return -1;
    sqlite3_busy_timeout(db, 5000);
    for (int i = 0; i < n; i++) {
        char fpdm[64] = "", fphm[64] = "";
        if (sscanf(invoices[i], "%63[^,],%63[^,]", fpdm, fphm) != 2) {
            report(callback, "EXCEPTION", "进项发票数据无法读取");
            continue;
        }
        sqlite3_stmt *st;
        sqlite3_prepare_v2(db, "insert into DATA_INPUT_UPLOAD(NSRSBH,FPDM,FPHM) select ?,?,? where not exists"
                               " (select 1 from DATA_INPUT_UPLOAD where NSRSBH=? and FPDM=? and FPHM=?)", -1, &st, NULL);
        for (int k = 0; k < 2; k++) {
            sqlite3_bind_text(st, 1 + 3 * k, taxno, -1, SQLITE_STATIC);
            sqlite3_bind_text(st, 2 + 3 * k, fpdm, -1, SQLITE_STATIC);
            sqlite3_bind_text(st, 3 + 3 * k, fphm, -1, SQLITE_STATIC);
        }
        sqlite3_step(st);
        sqlite3_finalize(st);
        snprintf(value, sizeof value, "%g", 80.0 / n);
        report(callback, "invoice", value);
    }
    if (n <= 0) report(callback, "invoice", "80");
    sqlite3_close(db);
    return 0;
}

int fpdk_zhfw_customs(const char *area, const char *taxno, const char *cerpwd, const char *ptpwd, const char *splx, char *result, CallBack callback)
{
    int ret = check_passwords(taxno, cerpwd, ptpwd, result);
    if (ret == 0) report(callback, "customs", "10");
    return ret;
}
