-- Sim.mdb, the empty trial database 009 (Rsn) copies to <AttMdb>/Sim/Sim.mdb when a simulation reads the edit city's
-- data (CRsnCommon.MakeSimDB), saves as <name>.rsd and reflects back into the city database. The city's tables are copied
-- in and back with INSERT ... SELECT *, so they have the city database's columns (M_ROSEN/M_HYOJN/M_RUIJI in the order of
-- CMRsnTBL/CMHyojnTBL/CMRuijiTBL, the factor tables as DSFactor, the R_ tables as CR*TBL); S_市区町村 names the city.
CREATE TABLE M_ROSEN (EL VARCHAR(31) PRIMARY KEY, ZNAME VARCHAR(50), 路線番号 VARCHAR(25), 主要街路FLG VARCHAR(1), 路線価格 INTEGER,
	用途区分 VARCHAR(3), 時点修正率FLG VARCHAR(1), 時点修正率1 VARCHAR(10), 時点修正1価格 INTEGER, 時点修正率2 VARCHAR(10),
	時点修正2価格 INTEGER, 時点修正率3 VARCHAR(10), 時点修正3価格 INTEGER, 状況類似番号 VARCHAR(25), 総括格差率 DOUBLE,
	新路線価 DOUBLE, 総合調整格差率 DOUBLE, LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_HYOJN (EL VARCHAR(31) PRIMARY KEY, 標準宅地番号 VARCHAR(25), 基準宅地FLG VARCHAR(1), 住所 VARCHAR(254), 地区区分 VARCHAR(3),
	価格 INTEGER, 時点修正率FLG VARCHAR(1), 時点修正率1 VARCHAR(10), 時点修正率2 VARCHAR(10), 時点修正率3 VARCHAR(10),
	状況類似番号 VARCHAR(25), 時点修正1価格 INTEGER, 時点修正2価格 INTEGER, 時点修正3価格 INTEGER, LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_RUIJI (LTP VARCHAR(10), EL VARCHAR(31) PRIMARY KEY, JkoNo VARCHAR(25), 用途地域 VARCHAR(3), 時点修正率1 VARCHAR(10),
	時点修正率2 VARCHAR(10), 時点修正率3 VARCHAR(10), 主要街路路線番号 VARCHAR(25), 時点修正率FLG VARCHAR(1), LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_要因 (EL VARCHAR(31), 要因項目CODE VARCHAR(2), 要因項目TableNo VARCHAR(3), 要因条件名称 VARCHAR(50), 要因条件項目 VARCHAR(50),
	要因条件項目CODE VARCHAR(2), 価格形成要因CODE VARCHAR(10), 価格形成要因値 VARCHAR(20), 格差率 DOUBLE, 状況類似番号 VARCHAR(25));
CREATE TABLE M_要因コード (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE M_要因計算 (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE M_要因数値 (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE M_直接格差率 (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE R_GAIRO (CODE VARCHAR(1), 項目 VARCHAR(20));
CREATE TABLE R_KIJUNN (CODE VARCHAR(1), 項目 VARCHAR(20));
CREATE TABLE R_ROSENYOUTO (CODE VARCHAR(3), 項目 VARCHAR(20));
CREATE TABLE R_SHAKUCHI (CODE VARCHAR(2), COMMENT VARCHAR(100), NAME VARCHAR(20));
CREATE TABLE R_SYUUSEIRITU (CODE VARCHAR(1), 期間１ VARCHAR(30), 期間2 VARCHAR(30), 期間3 VARCHAR(30), FLG INTEGER);
CREATE TABLE R_YOUTO (CODE VARCHAR(3), 用途 VARCHAR(20));
CREATE TABLE R_ZEIMUSYO (AREACODE VARCHAR(5), CODE VARCHAR(5), NAME VARCHAR(20), 国税局 VARCHAR(20));
CREATE TABLE R_要因条件区分 (CODE VARCHAR(2), 項目 VARCHAR(50));
CREATE TABLE S_市区町村 (CODE VARCHAR(5));
-- S_格差率計算方式: how the new route price sums the factor gaps (新路線価計算 reads it from the trial; none set = sum, 0 digits).
CREATE TABLE S_格差率計算方式 (計算方式 INTEGER, 小数点桁数 INTEGER, 小数点処理 INTEGER);
