-- MapInfoR.dat, the empty map information database the installer (006) copies into a new map folder as MAPINFOR.MDB;
-- the cities' MAPINFOR.MDB of the install CD are merged into it. 007 removes cities' maps from it.
-- 接続情報: connection strings of the map's databases (種類 1 = TOWN.MDB, 14 = AREA2.MDB).
CREATE TABLE 接続情報 (種類 SMALLINT, 名称 VARCHAR(50), 接続文字 VARCHAR(255));
-- 図: one row per map file (ファイルパス\ファイル名), 住所区分1-4 the cities it shows, corners in map units.
CREATE TABLE 図 (ファイル名 VARCHAR(64), ファイルパス VARCHAR(255), 図番号 INTEGER, 座標系 SMALLINT, 種類 SMALLINT,
	作成年月日 INTEGER, 住所区分1 VARCHAR(5), 住所区分2 VARCHAR(5), 住所区分3 VARCHAR(5), 住所区分4 VARCHAR(5),
	左上図郭座標X INTEGER, 左上図郭座標Y INTEGER, 左下図郭座標X INTEGER, 左下図郭座標Y INTEGER,
	右上図郭座標X INTEGER, 右上図郭座標Y INTEGER, 右下図郭座標X INTEGER, 右下図郭座標Y INTEGER);
-- 市区町村範囲: the extent of each installed city.
CREATE TABLE 市区町村範囲 (都道府県市区町村コード INTEGER, 登録地図範囲LEFT INTEGER, 登録地図範囲TOP INTEGER,
	登録地図範囲RIGHT INTEGER, 登録地図範囲BOTTOM INTEGER);
-- 地図種類: one row per map kind (1 詳細地図, 14/15 広域地図), refreshed from 図 after an install.
CREATE TABLE 地図種類 (種類 SMALLINT, 地図名 VARCHAR(50), 登録日 VARCHAR(8), ローカルパス VARCHAR(255), 図数 INTEGER,
	デフォルト文字サイズ INTEGER, 線レイヤ数 INTEGER, ポリゴンレイヤ数 INTEGER, シンボルレイヤ数 INTEGER, 文字レイヤ数 INTEGER,
	イメージレイヤ数 INTEGER, 表示範囲MIN DOUBLE, 表示範囲MAX DOUBLE, 座標型 SMALLINT,
	登録地図範囲LEFT INTEGER, 登録地図範囲TOP INTEGER, 登録地図範囲RIGHT INTEGER, 登録地図範囲BOTTOM INTEGER);
-- 地図レイヤ: the drawing of each map kind's layers.
CREATE TABLE 地図レイヤ (種類 SMALLINT, 図形 SMALLINT, コード番号 INTEGER, TemplateID INTEGER, FillColor INTEGER);
