-- Schema of the local database fg4600.dll (an SQLite file); the build creates the file from it.
CREATE TABLE SPINFO (
    NSRSBH   TEXT NOT NULL,
    FJH      TEXT,
    SPTYPE   TEXT,
    SPBH     TEXT NOT NULL,
    SPPWD    TEXT,
    CERPWD   TEXT,
    ZCM      TEXT,
    QYNAME   TEXT,
    KPVER    TEXT,
    LASTTIME TEXT,
    ZCZT     TEXT,
    PATH     TEXT,
    PTPWD    TEXT,
    AREA     TEXT,
    SWJGDM   TEXT,
    PRIMARY KEY (NSRSBH, SPBH)
);
-- One row per sales invoice uploaded to the data platform.
CREATE TABLE DATA_SALES_UPLOAD (
    NSRSBH         TEXT NOT NULL,
    SPH            TEXT NOT NULL,
    FPDM           TEXT,
    FPHM           TEXT,
    UPLOADLASTTIME TEXT
);
-- One row per collected purchase invoice; CJTIME is the day of the last collection.
CREATE TABLE DATA_INPUT_UPLOAD (
    NSRSBH TEXT NOT NULL,
    FPDM   TEXT,
    FPHM   TEXT,
    CJTIME TEXT
);
