-- CITYRECT.mdb, the extents of the cities on the map, beside the programs (read by UpdateCityRect).
CREATE TABLE 市区町村範囲 (都道府県市区町村コード INTEGER, 登録地図範囲LEFT INTEGER, 登録地図範囲TOP INTEGER,
	登録地図範囲RIGHT INTEGER, 登録地図範囲BOTTOM INTEGER);
