/* Stand-in for the database library Invoice.dll: it really runs the SQL it is given on the SQLite
 * file it is named (the password is not used) and answers a select as
 * {"row":"N","data":[{"COL":"val",...}]}. 0 = success; on failure retOut holds SQLite's message. */
#include <sqlite3.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int open_db(const char *dbName, sqlite3 **db, char *retOut)
{
    if (sqlite3_open_v2(dbName, db, SQLITE_OPEN_READWRITE, NULL) == SQLITE_OK) {
        sqlite3_busy_timeout(*db, 5000);
        return 0;
    }
    if (retOut) strcpy(retOut, sqlite3_errmsg(*db));
    sqlite3_close(*db);
    return -1;
}

int elraniaModifyDb(const char *dbName, const char *pwd, const char *strSql, char *retOut)
{
    sqlite3 *db;
    char *err = NULL;
    if (retOut) retOut[0] = 0;
    if (open_db(dbName, &db, retOut) != 0) return -1;
    int rc = sqlite3_exec(db, strSql, NULL, NULL, &err);
    if (rc != SQLITE_OK && retOut && err) strcpy(retOut, err);
    sqlite3_free(err);
    sqlite3_close(db);
    return rc == SQLITE_OK ? 0 : -1;
}

static char *put_json(char *out, const char *s)
{
    *out++ = '"';
    for (; s && *s; s++) {
        unsigned char c = (unsigned char)*s;
        if (c == '"' || c == '\\') { *out++ = '\\'; *out++ = c; }
        else if (c < 0x20) out += sprintf(out, "\\u%04x", c);
        else *out++ = c;
    }
    *out++ = '"';
    return out;
}

int elraniaSelectReJson(const char *dbName, const char *pwd, const char *strSql, char *retOut)
{
    sqlite3 *db;
    sqlite3_stmt *st;
    retOut[0] = 0;
    if (open_db(dbName, &db, retOut) != 0) return -1;
    if (sqlite3_prepare_v2(db, strSql, -1, &st, NULL) != SQLITE_OK) {
        strcpy(retOut, sqlite3_errmsg(db));
        sqlite3_close(db);
        return -1;
    }
    /* The rows are gathered first, then written behind the head that counts them. */
    char *rows = malloc(1 << 20), *p = rows;
    int n = 0, rc;
    while ((rc = sqlite3_step(st)) == SQLITE_ROW) {
        *p++ = n++ ? ',' : '[';
        *p++ = '{';
        for (int i = 0; i < sqlite3_column_count(st); i++) {
            if (i) *p++ = ',';
            p = put_json(p, sqlite3_column_name(st, i));
            *p++ = ':';
            p = put_json(p, (const char *)sqlite3_column_text(st, i));
        }
        *p++ = '}';
    }
    if (n == 0) *p++ = '[';
    *p++ = ']';
    *p = 0;
    sqlite3_finalize(st);
    sqlite3_close(db);
    if (rc == SQLITE_DONE) sprintf(retOut, "{\"row\":\"%d\",\"data\":%s}", n, rows);
    free(rows);
    return rc == SQLITE_DONE ? 0 : -1;
}
