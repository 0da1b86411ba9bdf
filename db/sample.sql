-- 예제와 테스트용 데이터
-- 01: 전사 데이터 암호화, 비밀번호 단방향 암호화, 비밀번호 정책(8자 이상, 영문/숫자/특수문자)
-- 02: 암호화 안 함
-- 03: 임직원만 암호화(ENCRYPT_INTEN=2), 비밀번호 영문/숫자만
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('01', 'COMMON', 'SECURE', 'DATAENCRYPT', '1');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('01', 'COMMON', 'SECURE', 'P_ENCRYPT_UNIDIR', '1');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('01', 'COMMON', 'POWERSETTING', 'P_PWDCOMPLEXITY', '1');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('01', 'COMMON', 'POWERSETTING', 'P_PWD_LENGTH', '8');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('01', 'COMMON', 'POWERSETTING', 'P_PWDCYCLE', '90');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('02', 'COMMON', 'SECURE', 'DATAENCRYPT', '0');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('03', 'COMMON', 'SECURE', 'ENCRYPT_INTEN', '2');
INSERT INTO SYS_Config (cc_gubun, cc_file, cc_section, cc_key, cc_value) VALUES ('03', 'COMMON', 'POWERSETTING', 'P_PWDCOMPLEXITY', '2');

-- SEED 해시키 'SeedDataKey@2026'를 이 프로젝트의 Mod_Seed로 암호화한 값:
-- new Mod_Seed { _g_enchashkey = "HasKey#NorsaRio1" }.Encrypt("SeedDataKey@2026")
INSERT INTO SYS_Enc (HAS_CD, ENC_CD) VALUES ('HasKey#NorsaRio1', 'l82sYV/s4kXArHt773K7et/zcMbqpwQseQkyzR5WkDs=');

-- 평문 비밀번호 사용자 (OneWay_Encrypt로 단방향 암호화)
INSERT INTO MST_Sawon (ks_gubun, ks_sabun, ks_passwd) VALUES ('01', '20260001', 'Norsa!2026');
