-- adjustment.mdb, beside the installer (006): extents of cities the map lacks (市区町村範囲, read when an install
-- writes MAP_VIEW), and for the 2003 map the cities a merged city is installed as (統合情報, CAdjustment).
CREATE TABLE 市区町村範囲 (都道府県市区町村コード INTEGER, 登録地図範囲LEFT INTEGER, 登録地図範囲TOP INTEGER,
	登録地図範囲RIGHT INTEGER, 登録地図範囲BOTTOM INTEGER);
CREATE TABLE 統合情報 (Title VARCHAR(50), 新市区町村コード VARCHAR(5), 市区町村コード VARCHAR(5), 市区町村名 VARCHAR(24));
