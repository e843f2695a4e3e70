-- RsnK.MDB, the master database beside the programs (and in the folder ROSEN.INI [SET] Path names).
-- AttMdb: one row per installed data group (written by the installer and PellaTia).
CREATE TABLE AttMdb ([Title] VARCHAR(50) NOT NULL, [RootPath] VARCHAR(254) NOT NULL, [Identity] VARCHAR(4) NOT NULL PRIMARY KEY,
	[Date] VARCHAR(8), BaseIdentity CHAR(255), DBVer CHAR(255), Map CHAR(4));
-- S_PassWord: the password the programs ask for at their start; none is set when shipped (009 SetPassword writes
-- the row, two columns).
CREATE TABLE S_PassWord (PassWord VARCHAR(50), PassWord2 VARCHAR(50));
-- 009 (Rsn): S_環境設定, the display settings (one row; 初期化 copies S_環境設定Init back over it; label fonts at
-- CMojiSize's default size 30, which draws the labels at their own size, 状況類似地域 at CEnvInfo's 16); S_UserAnn, text styles of
-- user map layers (UserLTP, FONT "name,size,COLORREF"); S_データ基準日, the data reference dates chosen (one row, written
-- by position); R_フォント, the fonts offered; R_価格, the price units (CODE divides the price, 項目 its unit label).
CREATE TABLE S_環境設定 (DispRsn YESNO, DispRsnNo YESNO, DispRsnNoKakaku YESNO, DispRsnKakaku YESNO, DispRsnFld YESNO, RsnFld VARCHAR(100), CmbRsnKakaku INTEGER, ChkRsnKakakuTani YESNO, FontRsn VARCHAR(255), RsnDan INTEGER, DispHjn YESNO, DispHjnNo YESNO, DispHjnNoKakaku YESNO, DispHjnKakaku YESNO, DispHjnFld YESNO, HjnFld VARCHAR(100), CmbHjnKakaku INTEGER, ChkHjnKakakuTani YESNO, FontHjn VARCHAR(255), HjnDan INTEGER, DispChika YESNO, DispChikaNo YESNO, DispChikaNoKakaku YESNO, DispChikaKakaku YESNO, DispChikaFld YESNO, ChikaFld VARCHAR(100), CmbChikaKakaku INTEGER, ChkChikaKakakuTani YESNO, FontChika VARCHAR(255), ChikaDan YESNO, DispYot YESNO, DispJko YESNO, FontJko VARCHAR(255), DispSozok YESNO, DispSozokNo YESNO, DispSozokNoKakaku YESNO, DispSozokKakaku YESNO, FontSozok VARCHAR(255), SozokDan INTEGER, HyoukaJiten INTEGER, DispBairitsu YESNO, DispRsnEtcStyle SMALLINT, DispRsnMainStyle SMALLINT, DispHyoujyunColor INTEGER, DispKijyunColor INTEGER, DispSozokColor INTEGER, DispKaoku YESNO, DispChimei YESNO, Disp25000 YESNO, DispPrinter YESNO, DispKeisok YESNO, DispTown YESNO, Disp200000 YESNO, DispKobetu YESNO, DispShapeMap YESNO, DispOtherRsn YESNO, DispOtherHjn YESNO, DispOtherRij YESNO, DispOtherTika YESNO, DispOtherSzk YESNO, DispOtherBai YESNO, DispOtherKobetu YESNO, DispJiten YESNO, DispEditMap YESNO, DispJitenResult YESNO, DispMapScale YESNO);
CREATE TABLE S_環境設定Init (DispRsn YESNO, DispRsnNo YESNO, DispRsnNoKakaku YESNO, DispRsnKakaku YESNO, DispRsnFld YESNO, RsnFld VARCHAR(100), CmbRsnKakaku INTEGER, ChkRsnKakakuTani YESNO, FontRsn VARCHAR(255), RsnDan INTEGER, DispHjn YESNO, DispHjnNo YESNO, DispHjnNoKakaku YESNO, DispHjnKakaku YESNO, DispHjnFld YESNO, HjnFld VARCHAR(100), CmbHjnKakaku INTEGER, ChkHjnKakakuTani YESNO, FontHjn VARCHAR(255), HjnDan INTEGER, DispChika YESNO, DispChikaNo YESNO, DispChikaNoKakaku YESNO, DispChikaKakaku YESNO, DispChikaFld YESNO, ChikaFld VARCHAR(100), CmbChikaKakaku INTEGER, ChkChikaKakakuTani YESNO, FontChika VARCHAR(255), ChikaDan YESNO, DispYot YESNO, DispJko YESNO, FontJko VARCHAR(255), DispSozok YESNO, DispSozokNo YESNO, DispSozokNoKakaku YESNO, DispSozokKakaku YESNO, FontSozok VARCHAR(255), SozokDan INTEGER, HyoukaJiten INTEGER, DispBairitsu YESNO, DispRsnEtcStyle SMALLINT, DispRsnMainStyle SMALLINT, DispHyoujyunColor INTEGER, DispKijyunColor INTEGER, DispSozokColor INTEGER, DispKaoku YESNO, DispChimei YESNO, Disp25000 YESNO, DispPrinter YESNO, DispKeisok YESNO, DispTown YESNO, Disp200000 YESNO, DispKobetu YESNO, DispShapeMap YESNO, DispOtherRsn YESNO, DispOtherHjn YESNO, DispOtherRij YESNO, DispOtherTika YESNO, DispOtherSzk YESNO, DispOtherBai YESNO, DispOtherKobetu YESNO, DispJiten YESNO, DispEditMap YESNO, DispJitenResult YESNO, DispMapScale YESNO);
INSERT INTO S_環境設定Init VALUES (-1, 0, 0, -1, 0, '', 1000, 0, 'ＭＳ ゴシック,30,0', 0, -1, 0, -1, 0, 0, '', 1000, 0, 'ＭＳ ゴシック,30,0', 0, -1, 0, -1, 0, 0, '', 1000, 0, 'ＭＳ ゴシック,30,0', 0, 0, -1, 'ＭＳ ゴシック,16,0', -1, 0, 0, -1, 'ＭＳ ゴシック,30,0', 0, 0, -1, 0, 0, 0, 0, 0, -1, -1, 0, 0, 0, -1, 0, 0, 0, -1, -1, -1, -1, -1, -1, 0, 0, -1, 0, -1);
INSERT INTO S_環境設定 SELECT * FROM S_環境設定Init;
CREATE TABLE S_UserAnn (UserLTP VARCHAR(10), FONT VARCHAR(255));
-- the styles the map text input offers (009 frmFontSelect; the text keeps UserLTP as its Name and is drawn in that style).
INSERT INTO S_UserAnn VALUES ('001', 'ＭＳ ゴシック,12,0'), ('002', 'ＭＳ 明朝,12,0'), ('003', 'ＭＳ ゴシック,20,255');
CREATE TABLE S_データ基準日 (CODE INTEGER, [固定資産税] VARCHAR(20), [地価公示] VARCHAR(20), [地価調査] VARCHAR(20), [相続税] VARCHAR(20));
CREATE TABLE R_フォント ([フォント] VARCHAR(50));
INSERT INTO R_フォント VALUES ('ＭＳ ゴシック'), ('ＭＳ 明朝'), ('MS UI Gothic');
CREATE TABLE R_価格 (CODE INTEGER, [項目] VARCHAR(10));
INSERT INTO R_価格 VALUES (1, '円'), (1000, '千円');
-- 市区町村位置情報: the centre of each city (緯度/経度 as text, degrees), where the map opens on the edit city; the
-- cities' rows come with their data (none shipped).
CREATE TABLE 市区町村位置情報 (CODE VARCHAR(5), [緯度] VARCHAR(20), [経度] VARCHAR(20));
-- AttMdbSort: the order of the data-group lists (How 0 title / 1 date; AscDesc true ascending), one row (010 frmAsc).
CREATE TABLE AttMdbSort (AscDesc YESNO, How INTEGER);
INSERT INTO AttMdbSort VALUES (-1, 0);
-- AttMdbView: files registered per data group (年度 = Identity) and city; removed with their group (008, 010).
CREATE TABLE AttMdbView ([タイトル] VARCHAR(50), [パス] VARCHAR(255), [種類] VARCHAR(50), FLG YESNO, [市区町村コード] VARCHAR(5), [年度] VARCHAR(4),
	ID INTEGER PRIMARY KEY AUTOINCREMENT);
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
-- S_目標物検索: the landmark categories of the search screens; 項目 is the category a button names, キーワード the
-- comma separated words a landmark's name contains to belong to it (009/011 CMarkFind).
CREATE TABLE S_目標物検索 ([項目] VARCHAR(50), [キーワード] VARCHAR(255));
INSERT INTO S_目標物検索 VALUES ('郵便局', '郵便局'), ('駅', '駅'), ('消防署', '消防署'), ('学校', '学校'),
	('公会堂・公民館', '公会堂,公民館'), ('幼稚園・保育園', '幼稚園,保育園'), ('神社・寺院', '神社,寺'), ('公園', '公園'),
	('病院', '病院'), ('その他公共施設', '役所,役場,図書館'), ('警察署', '警察署');
-- 009 colouring (色塗り) settings: S_価格色塗り, the 11 upper limits of the route price bands (価格) and of the price
-- differences (差額), by band (FillColor), FillDiffColor 1 opaque / 0 half transparent fill (CColoringCommand.Init,
-- CRsnColoring.LoadDB; edited in 価格色塗り設定); S_相続価格色塗り the same for the inheritance-tax routes (相続税路線価の
-- 価格色塗り設定); S_地価変動率, the 7 bands of the land price change rate in % (以上, 未満, falling; the 4th is 0; 地価変動率設定 reads
-- the columns by position and updates by FillColor).
CREATE TABLE S_価格色塗り ([価格] INTEGER, [差額] INTEGER, FillColor INTEGER, FillDiffColor INTEGER);
INSERT INTO S_価格色塗り VALUES (50000, 1000, 1, 1), (100000, 2000, 2, 1), (150000, 3000, 3, 1), (200000, 5000, 4, 1),
	(300000, 10000, 5, 1), (400000, 20000, 6, 1), (500000, 30000, 7, 1), (700000, 50000, 8, 1), (1000000, 100000, 9, 1),
	(1500000, 200000, 10, 1), (2000000, 300000, 11, 1);
CREATE TABLE S_相続価格色塗り ([価格] INTEGER, [差額] INTEGER, FillColor INTEGER);
INSERT INTO S_相続価格色塗り VALUES (50000, 1000, 1), (100000, 2000, 2), (150000, 3000, 3), (200000, 5000, 4), (300000, 10000, 5),
	(400000, 20000, 6), (500000, 30000, 7), (700000, 50000, 8), (1000000, 100000, 9), (1500000, 200000, 10), (2000000, 300000, 11);
CREATE TABLE S_地価変動率 (FillColor INTEGER, [以上] DOUBLE, [未満] DOUBLE);
INSERT INTO S_地価変動率 VALUES (1, 10, 100), (2, 5, 10), (3, 0.1, 5), (4, 0, 0), (5, -5, -0.1), (6, -10, -5), (7, -100, -10);
