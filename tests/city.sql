-- The city database <RootPath>/AttMdb<Identity>/<pref>/<city>.mdb as the install CD holds it (ATTMDB/<pref>/<city>.mdb,
-- tests/p006/makecd.sh) and the installer (006) copies it: the one schema of the programs' city tables (the tests add
-- their rows). Columns stand in the order the code writes by position: 002 writes M_ROSEN (CRosenData.SetFields),
-- M_HYOJN and M_RUIJI (CRuijiData.GetInsertSQL2) so; 009 copies M_ROSEN, M_HYOJN, M_RUIJI, the factor and R_ tables to
-- its trial database and back and M_ROSEN, M_HYOJN, M_SOUZOKU to reference databases with INSERT ... SELECT *, so
-- data/Sim.mdb.sql and data/User.mdb.sql give them the same columns. EL is keyed by a unique index named EL (Jet
-- names an index per table, SQLite per file: <table>_EL), as the installer and the merge (001) drop and make it.
CREATE TABLE M_ROSEN (EL VARCHAR(31), ZNAME VARCHAR(50), XMAX DOUBLE, YMAX DOUBLE, XMIN DOUBLE, YMIN DOUBLE, 路線番号 VARCHAR(25),
	主要街路FLG VARCHAR(1), 路線価格 INTEGER, 用途区分 VARCHAR(3), 時点修正率FLG VARCHAR(1), 時点修正率1 VARCHAR(10), 時点修正率2 VARCHAR(10),
	時点修正率3 VARCHAR(10), 状況類似番号 VARCHAR(25), 総括格差率 DOUBLE, 新路線価 DOUBLE, 総合調整格差率 DOUBLE, 時点修正1価格 INTEGER,
	時点修正2価格 INTEGER, 時点修正3価格 INTEGER, LINKCODE INTEGER, CODE VARCHAR(5));
-- 基準宅地FLG: 002's lot import leaves it out when it is 0 (CHyojunData.GetInsertSQL3)
CREATE TABLE M_HYOJN (EL VARCHAR(31), ZNAME VARCHAR(50), XMAX DOUBLE, YMAX DOUBLE, XMIN DOUBLE, YMIN DOUBLE, 標準宅地番号 VARCHAR(25),
	基準宅地FLG VARCHAR(1) DEFAULT '0', 住所 VARCHAR(254), 地区区分 VARCHAR(3), 価格 INTEGER, 時点修正率FLG VARCHAR(1), 時点修正率1 VARCHAR(10),
	時点修正率2 VARCHAR(10), 時点修正率3 VARCHAR(10), 状況類似番号 VARCHAR(25), 時点修正1価格 INTEGER, 時点修正2価格 INTEGER, 時点修正3価格 INTEGER,
	LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_RUIJI (EL VARCHAR(31), XMAX DOUBLE, YMAX DOUBLE, XMIN DOUBLE, YMIN DOUBLE, LTP SMALLINT, JkoNo VARCHAR(25), 用途地域 VARCHAR(3),
	時点修正率1 VARCHAR(10), 時点修正率2 VARCHAR(10), 時点修正率3 VARCHAR(10), 主要街路路線番号 VARCHAR(25), 時点修正率FLG VARCHAR(1), LINKCODE INTEGER,
	CODE VARCHAR(5));
CREATE TABLE M_SOUZOKU (EL VARCHAR(31), S_CODE VARCHAR(5), Z_CODE VARCHAR(5), LINKNO VARCHAR(10), ROSEN_K INTEGER, SHAKUCHI VARCHAR(2),
	CHIKU_K SMALLINT, COMMENT VARCHAR(100), ROSEN_K_1 INTEGER, SHAKUCHI_1 VARCHAR(2), CHIKU_K_1 SMALLINT, ROSEN_K_2 INTEGER,
	SHAKUCHI_2 VARCHAR(2), CHIKU_K_2 SMALLINT, LINKCODE INTEGER, CODE VARCHAR(5));
-- 地価 is text: 009 puts the price as shown back into it (CChikaData)
CREATE TABLE M_CHOSA (EL VARCHAR(31), 標準地番号 VARCHAR(20), 調査年 VARCHAR(10), 所在 VARCHAR(100), 地価 VARCHAR(12), 地積 VARCHAR(20),
	形状 VARCHAR(20), 利用区分構造 VARCHAR(20), 前面道路 VARCHAR(50), 側面 VARCHAR(50), 給排水 VARCHAR(20), 最寄駅距離 VARCHAR(50),
	法規制 VARCHAR(20), 建ぺい率_容積率 VARCHAR(20), 区域区分 VARCHAR(20), 利用現況 VARCHAR(20), 周辺地利用現況 VARCHAR(100),
	建物名 VARCHAR(50), 変動率 VARCHAR(10), LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_KOUJI1 (EL VARCHAR(31), 標準地番号 VARCHAR(20), 調査年 VARCHAR(10), 所在 VARCHAR(100), 地価 VARCHAR(12), 地積 VARCHAR(20),
	形状 VARCHAR(20), 利用区分構造 VARCHAR(20), 前面道路 VARCHAR(50), 側面 VARCHAR(50), 給排水 VARCHAR(20), 最寄駅距離 VARCHAR(50),
	法規制 VARCHAR(20), 建ぺい率_容積率 VARCHAR(20), 区域区分 VARCHAR(20), 利用現況 VARCHAR(20), 周辺地利用現況 VARCHAR(100),
	建物名 VARCHAR(50), 変動率 VARCHAR(10), LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_KOUJI2 (EL VARCHAR(31), 標準地番号 VARCHAR(20), 調査年 VARCHAR(10), 所在 VARCHAR(100), 地価 VARCHAR(12), 地積 VARCHAR(20),
	形状 VARCHAR(20), 利用区分構造 VARCHAR(20), 前面道路 VARCHAR(50), 側面 VARCHAR(50), 給排水 VARCHAR(20), 最寄駅距離 VARCHAR(50),
	法規制 VARCHAR(20), 建ぺい率_容積率 VARCHAR(20), 区域区分 VARCHAR(20), 利用現況 VARCHAR(20), 周辺地利用現況 VARCHAR(100),
	建物名 VARCHAR(50), 変動率 VARCHAR(10), LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_KOUJI3 (EL VARCHAR(31), 標準地番号 VARCHAR(20), 調査年 VARCHAR(10), 所在 VARCHAR(100), 地価 VARCHAR(12), 地積 VARCHAR(20),
	形状 VARCHAR(20), 利用区分構造 VARCHAR(20), 前面道路 VARCHAR(50), 側面 VARCHAR(50), 給排水 VARCHAR(20), 最寄駅距離 VARCHAR(50),
	法規制 VARCHAR(20), 建ぺい率_容積率 VARCHAR(20), 区域区分 VARCHAR(20), 利用現況 VARCHAR(20), 周辺地利用現況 VARCHAR(100),
	建物名 VARCHAR(50), 変動率 VARCHAR(10), LINKCODE INTEGER, CODE VARCHAR(5));
CREATE TABLE M_BAIRITU (EL VARCHAR(31), S_CODE VARCHAR(5));
CREATE UNIQUE INDEX M_ROSEN_EL ON M_ROSEN(EL); CREATE UNIQUE INDEX M_HYOJN_EL ON M_HYOJN(EL); CREATE UNIQUE INDEX M_RUIJI_EL ON M_RUIJI(EL);
CREATE UNIQUE INDEX M_SOUZOKU_EL ON M_SOUZOKU(EL); CREATE UNIQUE INDEX M_CHOSA_EL ON M_CHOSA(EL); CREATE UNIQUE INDEX M_KOUJI1_EL ON M_KOUJI1(EL);
CREATE UNIQUE INDEX M_KOUJI2_EL ON M_KOUJI2(EL); CREATE UNIQUE INDEX M_KOUJI3_EL ON M_KOUJI3(EL); CREATE UNIQUE INDEX M_BAIRITU_EL ON M_BAIRITU(EL);
-- price factors (009 価格形成要因): each route's factors, and the lists of the factor tables (nnn要因コード ...) made
CREATE TABLE M_要因 (EL VARCHAR(31), 要因項目CODE VARCHAR(2), 要因項目TableNo VARCHAR(3), 要因条件名称 VARCHAR(50), 要因条件項目 VARCHAR(50),
	要因条件項目CODE VARCHAR(2), 価格形成要因CODE VARCHAR(10), 価格形成要因値 VARCHAR(20), 格差率 DOUBLE, 状況類似番号 VARCHAR(25));
CREATE TABLE M_要因コード (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE M_要因計算 (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE M_要因数値 (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE M_直接格差率 (CodeNo VARCHAR(3), 名称 VARCHAR(50), 条件CODE VARCHAR(2), 条件項目 VARCHAR(50));
CREATE TABLE R_要因条件区分 (CODE VARCHAR(2), 項目 VARCHAR(50));
INSERT INTO R_要因条件区分 VALUES ('01', '街路条件'), ('02', '交通・接近条件'), ('03', '環境条件'), ('04', '行政的条件'), ('05', 'その他の条件');
-- how 新路線価計算 sums the factor gaps (none set: sum, 0 digits, rounded down)
CREATE TABLE S_格差率計算方式 (計算方式 INTEGER, 小数点桁数 INTEGER, 小数点処理 INTEGER);
-- the codes the attribute screens and lists name; 用途区分 (M_ROSEN) and 用途地域 (M_RUIJI) are 400-419
CREATE TABLE R_GAIRO (CODE VARCHAR(1), 項目 VARCHAR(20));
INSERT INTO R_GAIRO VALUES ('1', '主要な街路'), ('2', 'その他の街路');
CREATE TABLE R_KIJUNN (CODE VARCHAR(1), 項目 VARCHAR(20));
INSERT INTO R_KIJUNN VALUES ('1', '基準宅地'), ('2', '標準宅地');
CREATE TABLE R_ROSENYOUTO (CODE VARCHAR(3), 項目 VARCHAR(20));
INSERT INTO R_ROSENYOUTO VALUES ('400', '繁華街'), ('401', '高度商業Ⅰ'), ('402', '高度商業Ⅱ'), ('403', '普通商業'), ('404', '高級住宅'),
	('405', '普通住宅'), ('406', '併用住宅'), ('407', '大工場'), ('408', '中小工場'), ('409', '家内工業'), ('410', '観光'), ('411', '散在'),
	('412', '村落'), ('413', '集落'), ('414', '商業'), ('415', '集団'), ('416', 'その他'), ('417', '調整区域'), ('418', 'ビル街'), ('419', '高度商業');
CREATE TABLE R_YOUTO (CODE VARCHAR(3), 用途 VARCHAR(20));
INSERT INTO R_YOUTO SELECT * FROM R_ROSENYOUTO;
CREATE TABLE R_SHAKUCHI (CODE VARCHAR(2), COMMENT VARCHAR(100), NAME VARCHAR(20));
INSERT INTO R_SHAKUCHI VALUES ('A', '90%', 'A'), ('B', '80%', 'B'), ('C', '70%', 'C'), ('D', '60%', 'D'), ('E', '50%', 'E'), ('F', '40%', 'F'),
	('G', '30%', 'G');
CREATE TABLE R_CHIKU_K (CODE SMALLINT, NAME VARCHAR(20));
INSERT INTO R_CHIKU_K VALUES (1, 'ビル街区'), (2, '高度商業地区'), (3, '繁華街地区'), (4, '普通商業・併用商業地区'), (5, '中小工場地区'),
	(6, '大工場地区'), (7, '普通住宅地区');
-- the periods of the time corrections (時点修正率FLG names a row): last year's and this year's
CREATE TABLE R_SYUUSEIRITU (CODE VARCHAR(1), 期間１ VARCHAR(30), 期間2 VARCHAR(30), 期間3 VARCHAR(30), FLG INTEGER);
INSERT INTO R_SYUUSEIRITU VALUES ('1', 'R5.1.1', 'R5.7.1', 'R6.1.1', 1), ('2', 'R6.1.1', 'R6.7.1', 'R7.1.1', 1);
-- the route price's fraction: unit (1: 100 円), rounding (2: down), read by position
CREATE TABLE S_路線価格端数処理 (端数単位 INTEGER, 端数処理 INTEGER);
INSERT INTO S_路線価格端数処理 VALUES (1, 2);
-- the city's own rows: tax offices, survey dates
CREATE TABLE R_ZEIMUSYO (AREACODE VARCHAR(5), CODE VARCHAR(5), NAME VARCHAR(20), 国税局 VARCHAR(20));
CREATE TABLE S_InvDay (CODE VARCHAR(5), InvDay VARCHAR(20), ChikaInvDay VARCHAR(20), ChikaPubDay VARCHAR(20));
CREATE TABLE S_SozokDay (CODE VARCHAR(5), SozokDay VARCHAR(20));
