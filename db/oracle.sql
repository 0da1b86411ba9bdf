-- Oracle: Mod_Encrypt가 읽고 쓰는 테이블 (사용하는 열만)과 FUNC_MD5_ENCRYPTION
CREATE TABLE SYS_Config (
    cc_gubun   varchar2(2)     NOT NULL,   -- 회사구분
    cc_file    varchar2(50)    NOT NULL,
    cc_section varchar2(50)    NOT NULL,
    cc_key     varchar2(50)    NOT NULL,
    cc_value   nvarchar2(200)  NULL,
    PRIMARY KEY (cc_gubun, cc_file, cc_section, cc_key)
);

CREATE TABLE SYS_Enc (
    HAS_CD     varchar2(50)    NOT NULL,   -- ENC_CD 복호화 키
    ENC_CD     varchar2(200)   NOT NULL    -- 암호화된 SEED 해시키
);

CREATE TABLE MST_Sawon (
    ks_gubun   varchar2(2)     NOT NULL,   -- 회사구분
    ks_sabun   varchar2(20)    NOT NULL,   -- 사번
    ks_passwd  varchar2(256)   NULL,       -- 비밀번호 (OneWay_Encrypt 후 MD5 16진)
    PRIMARY KEY (ks_gubun, ks_sabun)
);

-- 단방향 암호화: 인자의 MD5를 16진 문자열로
CREATE OR REPLACE FUNCTION FUNC_MD5_ENCRYPTION (p_text IN VARCHAR2) RETURN VARCHAR2
IS
BEGIN
    RETURN RAWTOHEX(DBMS_CRYPTO.HASH(UTL_I18N.STRING_TO_RAW(p_text, 'AL32UTF8'), DBMS_CRYPTO.HASH_MD5));
END;
/
