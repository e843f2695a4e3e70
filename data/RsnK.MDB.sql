-- RsnK.MDB, the master database beside the programs (and in the folder ROSEN.INI [SET] Path names).
-- AttMdb: one row per installed data group (written by the installer and PellaTia).
CREATE TABLE AttMdb ([Title] VARCHAR(50) NOT NULL, [RootPath] VARCHAR(254) NOT NULL, [Identity] VARCHAR(4) NOT NULL PRIMARY KEY,
	[Date] VARCHAR(8), BaseIdentity CHAR(255), DBVer CHAR(255), Map CHAR(4));
-- S_PassWord: the password the programs ask for at their start; none is set when shipped (009 SetPassword writes
-- the row, two columns).
CREATE TABLE S_PassWord (PassWord VARCHAR(50), PassWord2 VARCHAR(50));
-- AttMdbSort: the order of the data-group lists (How 0 title / 1 date; AscDesc true ascending), one row (010 frmAsc).
CREATE TABLE AttMdbSort (AscDesc YESNO, How INTEGER);
INSERT INTO AttMdbSort VALUES (-1, 0);
-- AttMdbView: files registered per data group (年度 = Identity) and city; removed with their group (008, 010).
CREATE TABLE AttMdbView ([タイトル] VARCHAR(50), [パス] VARCHAR(255), [種類] VARCHAR(50), FLG YESNO, [市区町村コード] VARCHAR(5), [年度] VARCHAR(4));
-- S_合併市区町村: merged cities per data group, written by position (新, 旧, Identity) (006, 010 frmMain).
CREATE TABLE S_合併市区町村 ([新市区町村コード] VARCHAR(5), [旧市区町村コード] VARCHAR(5), [Identity] VARCHAR(4));
-- MAP_VIEW_RESTORE: city extents kept for a restore, the MAP_VIEW<Identity> columns (006 R_MapInstall reads it).
CREATE TABLE MAP_VIEW_RESTORE (CODE VARCHAR(5), [都道府県コード] VARCHAR(2), [市区町村コード] VARCHAR(3), [都道府県名] VARCHAR(8),
	[市区町村名] VARCHAR(24), [編集地区] YESNO, [表示地区] YESNO, [統廃合CODE] VARCHAR(5), [座標系] SMALLINT,
	[登録範囲LEFT] INTEGER, [登録範囲TOP] INTEGER, [登録範囲RIGHT] INTEGER, [登録範囲BOTTOM] INTEGER);
-- MergeTown: city mergers per map (codes comma separated); InstTown: cities whose town data a map holds (006, 007).
CREATE TABLE MergeTown ([合併前コード] VARCHAR(255), [合併後コード] VARCHAR(255), [合併後Identity] INTEGER, [合併前Identity] INTEGER, Map INTEGER);
CREATE TABLE InstTown (Map INTEGER, [Identity] INTEGER, [市区町村コード] VARCHAR(5));
-- 001 (AppCity): MAP_VIEW, the layout the merge copies into a merged city's 合併List/合併Info (empty when the data
-- groups have MAP_VIEW<Identity> tables); S_都道府県市区町村Org, the city codes a new merged code must not take.
CREATE TABLE MAP_VIEW (CODE VARCHAR(5), [都道府県コード] VARCHAR(2), [市区町村コード] VARCHAR(3), [都道府県名] VARCHAR(8),
	[市区町村名] VARCHAR(24), [編集地区] YESNO, [表示地区] YESNO, [統廃合CODE] VARCHAR(5), [座標系] SMALLINT,
	[登録範囲LEFT] INTEGER, [登録範囲TOP] INTEGER, [登録範囲RIGHT] INTEGER, [登録範囲BOTTOM] INTEGER);
CREATE TABLE S_都道府県市区町村Org (CODE VARCHAR(5), [市区町村名] VARCHAR(24));
