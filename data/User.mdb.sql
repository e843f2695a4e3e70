-- User.mdb: the template of a reference-data database (009/011 CRsnCommon.GetUserMasterMdbPath). データ設定 and
-- CDからデータ設定 copy it to User/<pref>/<city>_<time>.mdb and register the copy in RsnK.MDB's AttMdbView.
-- M_ROSEN, M_HYOJN, M_SOUZOKU take a CD's or a shape file's rows (CInportKernelDataCD: INSERT ... SELECT *, so the
-- columns are those of the city database, in the order of CMRsnTBL/CMHyojnTBL/CMSouzokuTBL, with no key: the CD's rows
-- all take EL 'DELL' before their EL is matched); M_ROSEN1, M_HYOJN1, M_SOUZOKU1 take the local rows to match EL on the
-- number; R_GAIRO, R_KIJUNN and R_ZEIMUSYO name the codes in the comparison lists (CRsnCommon.MakeAttViewItem).
CREATE TABLE M_ROSEN (EL VARCHAR(31), ZNAME VARCHAR(50), 路線番号 VARCHAR(25), 主要街路FLG VARCHAR(1), 路線価格 INTEGER,
	用途区分 VARCHAR(3), 時点修正率FLG VARCHAR(1), 時点修正率1 VARCHAR(10), 時点修正1価格 INTEGER, 時点修正率2 VARCHAR(10),
	時点修正2価格 INTEGER, 時点修正率3 VARCHAR(10), 時点修正3価格 INTEGER, 状況類似番号 VARCHAR(25), 総括格差率 DOUBLE,
	新路線価 DOUBLE, 総合調整格差率 DOUBLE, LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_HYOJN (EL VARCHAR(31), 標準宅地番号 VARCHAR(25), 基準宅地FLG VARCHAR(1), 住所 VARCHAR(254), 地区区分 VARCHAR(3),
	価格 INTEGER, 時点修正率FLG VARCHAR(1), 時点修正率1 VARCHAR(10), 時点修正率2 VARCHAR(10), 時点修正率3 VARCHAR(10),
	状況類似番号 VARCHAR(25), 時点修正1価格 INTEGER, 時点修正2価格 INTEGER, 時点修正3価格 INTEGER, LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_SOUZOKU (EL VARCHAR(31), S_CODE VARCHAR(5), Z_CODE VARCHAR(5), LINKNO VARCHAR(10), ROSEN_K INTEGER, SHAKUCHI VARCHAR(2),
	CHIKU_K SMALLINT, COMMENT VARCHAR(100), ROSEN_K_1 INTEGER, SHAKUCHI_1 VARCHAR(2), CHIKU_K_1 SMALLINT, ROSEN_K_2 INTEGER,
	SHAKUCHI_2 VARCHAR(2), CHIKU_K_2 SMALLINT, LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_ROSEN1 AS SELECT * FROM M_ROSEN;
CREATE TABLE M_HYOJN1 AS SELECT * FROM M_HYOJN;
CREATE TABLE M_SOUZOKU1 AS SELECT * FROM M_SOUZOKU;
CREATE TABLE R_GAIRO (CODE VARCHAR(1), 項目 VARCHAR(20));
INSERT INTO R_GAIRO VALUES ('1', '主要な街路'), ('2', 'その他の街路');
CREATE TABLE R_KIJUNN (CODE VARCHAR(1), 項目 VARCHAR(20));
INSERT INTO R_KIJUNN VALUES ('1', '基準宅地'), ('2', '標準宅地');
CREATE TABLE R_ZEIMUSYO (AREACODE VARCHAR(5), CODE VARCHAR(5), NAME VARCHAR(50), 国税局 VARCHAR(50));
