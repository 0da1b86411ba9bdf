-- SQL Server: Mod_Encrypt가 읽고 쓰는 테이블 (사용하는 열만)
CREATE TABLE SYS_Config (
    cc_gubun   varchar(2)     NOT NULL,   -- 회사구분
    cc_file    varchar(50)    NOT NULL,
    cc_section varchar(50)    NOT NULL,
    cc_key     varchar(50)    NOT NULL,
    cc_value   nvarchar(200)  NULL,
    PRIMARY KEY (cc_gubun, cc_file, cc_section, cc_key)
);

CREATE TABLE SYS_Enc (
    HAS_CD     varchar(50)    NOT NULL,   -- ENC_CD 복호화 키
    ENC_CD     varchar(200)   NOT NULL    -- 암호화된 SEED 해시키
);

CREATE TABLE MST_Sawon (
    ks_gubun   varchar(2)     NOT NULL,   -- 회사구분
    ks_sabun   varchar(20)    NOT NULL,   -- 사번
    ks_passwd  nvarchar(256)  NULL,       -- 비밀번호 (OneWay_Encrypt 후 PwdEncrypt 결과)
    PRIMARY KEY (ks_gubun, ks_sabun)
);
