#!/bin/sh
# Makes a small install CD folder for RosenInstall (006): two cities of Tokyo (13101, 13102), each with its map
# information (MAPINFOR.MDB), town data (TOWN.MDB: a named 大字 with one 字丁目, landmarks) and its map files, the
# prefecture's user layer and the cities' attribute databases (ATTMDB\13), the setup files.
# Usage: makecd.sh <bin folder> <new CD folder>
set -e
BIN=$1; CD=$2
mkdir -p "$CD/ATTMDB/13"
printf '[MAP]\r\nIdentity=2601\r\nTitle=TestMap\r\n[DATA]\r\nIdentity=2601\r\n' > "$CD/SETUP.INI"
printf '2601,テスト年度\r\n13,13101,東京都,千代田区,13101,千代田区,9,1,1,1\r\n13,13102,東京都,中央区,13102,中央区,9,1,1,1\r\n' \
	| iconv -f UTF-8 -t SHIFT_JIS > "$CD/SETUP.DAT"
sqlite3 "$CD/CITYRECT.MDB" < "$BIN/../data/CITYRECT.mdb.sql"
# city extents (CITYRECT, MAPINFOR 市区町村範囲) are in tenths of map units, as MAP_VIEW, where the installer copies them
sqlite3 "$CD/CITYRECT.MDB" "INSERT INTO 市区町村範囲 VALUES (13101,100,100,200,200),(13102,200,100,300,200);"
sqlite3 "$CD/MapSize.mdb" "CREATE TABLE TOWNⅡ (Identity VARCHAR(4), 市区町村コード VARCHAR(5), DSPサイズ INTEGER, サイズ INTEGER);
	INSERT INTO TOWNⅡ VALUES ('2601','13101',10,20),('2601','13102',10,30);"
for C in 13101 13102; do
	N=${C#13}; X=$(( (N - 100) * 1000 ))
	# the 大字's name; the landmarks (three of two kinds on the CD), 経度 DDDMMSSsss and 緯度 DDMMSSsss (15" = 1500 map units)
	case $C in
	13101) A=丸の内 M="(9,101,3,0,13101,'千代田小学校','0000013000','000017000'),(9,101,4,0,13101,'東京駅','0000017000','000013000')";;
	13102) A=日本橋 M="(9,102,3,0,13102,'中央小学校','0000025000','000015000')";;
	esac
	mkdir -p "$CD/$C/TOPOGRA"
	printf 'MAP %s\n' $C > "$CD/$C/TOPOGRA/$C.MAP"
	printf 'MAP %s\n' ${C}1 > "$CD/$C/TOPOGRA/${C}1.MAP"
	cp "$BIN/MapInfoR.dat" "$CD/$C/MAPINFOR.MDB"
	sqlite3 "$CD/$C/MAPINFOR.MDB" "
	INSERT INTO 接続情報 VALUES (1,'TOWN','Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\MAP\\TOWN.MDB;Mode=Read');
	INSERT INTO 図 VALUES ('$C.MAP','C:\\MAP\\TOPOGRA',$N,9,15,20240401,'$C',NULL,NULL,NULL,$X,1000,$X,2000,$((X+1000)),1000,$((X+1000)),2000),
		('${C}1.MAP','C:\\MAP\\TOPOGRA',${N}1,9,15,20240401,'$C',NULL,NULL,NULL,$X,1500,$X,2000,$((X+500)),1500,$((X+500)),2000);
	INSERT INTO 市区町村範囲 VALUES ($C,$((X/10)),100,$((X/10+100)),200);
	INSERT INTO 地図種類 VALUES (15,'広域地図','20240401','C:\\MAP\\TOPOGRA',1,1,0,0,0,0,1,0.05,10,1,$X,1000,$((X+1000)),2000);
	INSERT INTO 地図レイヤ VALUES (15,1,1,0,0);"
	sqlite3 "$CD/$C/TOWN.MDB" "
	CREATE TABLE 行政界管理 (座標系 SMALLINT, 代表図番号 INTEGER, 代表属性番号 INTEGER, グループ図番号 INTEGER, グループ属性番号 INTEGER);
	CREATE TABLE 市区町村 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT);
	CREATE TABLE 大字 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 大字コード INTEGER, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT, 大字名称 VARCHAR(50));
	CREATE TABLE 字丁目 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 大字コード INTEGER, 字丁目コード INTEGER, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT, 字丁目名称 VARCHAR(50));
	CREATE TABLE 街区 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 大字コード INTEGER, 字丁目コード INTEGER, 街区コード INTEGER, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT);
	CREATE TABLE 目標物 (座標系 SMALLINT, 図番号 INTEGER, 図内属性番号 INTEGER, 別記内属性番号 INTEGER, 拡張市区町村コード INTEGER, 目標物名称 VARCHAR(50), 経度 VARCHAR(10), 緯度 VARCHAR(9));
	CREATE TABLE 都道府県 (都道府県コード SMALLINT, 都道府県名 VARCHAR(8));
	CREATE TABLE 特別行政界 (都道府県コード SMALLINT, 特別行政界コード SMALLINT);
	CREATE TABLE 属性管理 (属性番号 INTEGER);
	CREATE TABLE 属性情報データ (データファイル VARCHAR(255), 都道府県市区町村コード INTEGER);
	INSERT INTO 行政界管理 VALUES (9,$N,1,$N,1);
	INSERT INTO 市区町村 VALUES (13,0,$N,$N,1,9);
	INSERT INTO 大字 VALUES (13,0,$N,1,$N,2,9,'$A');
	INSERT INTO 字丁目 VALUES (13,0,$N,1,1,${N}1,1,9,'一丁目');
	INSERT INTO 目標物 VALUES $M;
	INSERT INTO 都道府県 VALUES (13,'東京都');"
	# the city's attribute database: the schema and fixed rows of tests/city.sql, this city's dates and tax office, two routes
	# (on the user layer's lines below), a standard lot and a similar-price area (on its symbol and polygon)
	sqlite3 "$CD/ATTMDB/13/$C.mdb" < "$BIN/../tests/city.sql"
	sqlite3 "$CD/ATTMDB/13/$C.mdb" "
	INSERT INTO S_InvDay VALUES ('$C', 'R6.1.1', 'R5.7.1', 'R6.1.1'); INSERT INTO S_SozokDay VALUES ('$C', 'R6.1.1');
	INSERT INTO R_ZEIMUSYO VALUES ('$C', '01', '麹町', '東京');
	INSERT INTO M_ROSEN (EL, LINKCODE, 路線番号, 路線価格, 主要街路FLG, 用途区分, 時点修正率FLG, 状況類似番号, CODE)
		VALUES ('14-G000000$((2*N-191))',$((2*N-191)),'$N-1',100000,'1','405','2','J$N','$C'),('14-G000000$((2*N-190))',$((2*N-190)),'$N-2',120000,'2','405','2','J$N','$C');
	INSERT INTO M_HYOJN (EL, LINKCODE, 標準宅地番号, 基準宅地FLG, 住所, 地区区分, 価格, 時点修正率FLG, 状況類似番号, CODE)
		VALUES ('15-G0000000$((N-100))',$((N-100)),'H$N','2','$N-1','405',90000,'2','J$N','$C');
	INSERT INTO M_RUIJI (EL, LINKCODE, JkoNo, 用途地域, 主要街路路線番号, 時点修正率FLG, CODE) VALUES ('16-G0000000$((N-100))',$((N-100)),'J$N','405','$N-1','2','$C');"
done
# The prefecture's user layer: for each city two road-price lines (layer 14) with their points, texts (holding the
# route number, which the programs draw as the label chosen) and groups (地物; a group and its elements are flagged 1
# for a main street or a base lot, else 2, as the programs and the installer flag them), a standard lot (15, a symbol
# with its four points, the corners of its rectangle, and a text, the lot number, as the programs write them) and a
# similar-price area around them (16, a polygon), all within the city's extent; link codes run on over the cities
# (routes 13101: 11-12, 13102: 13-14; lots and areas 1, 2) as the attribute rows above; the installer renumbers them
# after the codes already installed.
cp "$BIN/ULayer.DAT" "$CD/ATTMDB/13/13ULayer.MDB"
for C in 13101 13102; do
	N=${C#13}; X=$(( (N - 100) * 1000 )); A=$((2*N-191)); B=$((2*N-190)); L=$((N-100))
	sqlite3 "$CD/ATTMDB/13/13ULayer.MDB" "
	INSERT INTO LINE14 (RCLEFT,RCTOP,RCRIGHT,RCBOTTOM,LINKCODE,PTCOUNT,FLGDRAW,NAME,PENCOLOR,NPENSTYLE,NPENWIDTH,NARROWTYPE1,NARROWTYPE2,NARROWSIZE)
		VALUES ($((X+20)),1100,$((X+500)),1100,$A,2,$C,'$N-1',0,0,1,0,0,0),($((X+20)),1200,$((X+500)),1200,$B,2,$C,'$N-2',0,0,1,0,0,0);
	INSERT INTO LINE14_PT (CODE,SUBCODE,PTX0,PTY0,PTX1,PTY1) VALUES ($A,0,$((X+20)),1100,$((X+500)),1100),($B,0,$((X+20)),1200,$((X+500)),1200);
	INSERT INTO TEXT14 (LINKCODE,STRTEXT,FLGDRAW,PTX2,PTY2,PTX3,PTY3,NSIZE,NORIENTATION,FORECOLOR,BACKCOLOR)
		VALUES ($A,'$N-1',$C,$((X+200)),1105,$((X+200)),1130,25,0,0,-1),($B,'$N-2',$C,$((X+200)),1205,$((X+200)),1230,25,0,0,-1);
	INSERT INTO GROUP14 (LINKCODE,PARENTCODE,FLGDRAW) VALUES ($A,0,1),($B,0,2);
	INSERT INTO GROUP14_EL VALUES ($A,1,$A,0,0,1),($A,5,$A,0,0,1),($B,1,$B,0,0,2),($B,5,$B,0,0,2);
	INSERT INTO SYMBOL15 (RCLEFT,RCTOP,RCRIGHT,RCBOTTOM,LINKCODE,NSYMBOL,NORIENTATION,NSIZE,NPENWIDTH,PENCOLOR,PTX0,PTY0,PTX1,PTY1,PTX2,PTY2,PTX3,PTY3,FLGDRAW)
		VALUES ($((X+690)),1510,$((X+710)),1490,$L,1,0,5,1,255,$((X+690)),1510,$((X+710)),1510,$((X+710)),1490,$((X+690)),1490,$C);
	INSERT INTO GROUP15 (LINKCODE,PARENTCODE,RCLEFT,RCTOP,RCRIGHT,RCBOTTOM,FLGDRAW) VALUES ($L,0,$((X+690)),1510,$((X+710)),1490,2);
	INSERT INTO TEXT15 (LINKCODE,STRTEXT,FLGDRAW,PTX2,PTY2,PTX3,PTY3,NSIZE,NORIENTATION,FORECOLOR,BACKCOLOR)
		VALUES ($L,'H$N',$C,$((X+700)),1500,$((X+700)),1530,30,0,0,-1);
	INSERT INTO GROUP15_EL VALUES ($L,8,$L,0,0,2),($L,5,$L,0,0,2);
	INSERT INTO POLY16 (RCLEFT,RCTOP,RCRIGHT,RCBOTTOM,LINKCODE,PTCOUNT,HATCHCOLOR,NHATCHSTYLE,NPENSTYLE,NPENWIDTH,PENCOLOR,FLGDRAW)
		VALUES ($((X+10)),1950,$((X+950)),1050,$L,5,0,0,0,1,65280,$C);
	INSERT INTO POLY16_PT (CODE,SUBCODE,PTX0,PTY0,PTX1,PTY1,PTX2,PTY2,PTX3,PTY3,PTX4,PTY4)
		VALUES ($L,0,$((X+10)),1050,$((X+950)),1050,$((X+950)),1950,$((X+10)),1950,$((X+10)),1050);
	INSERT INTO GROUP16 (LINKCODE,PARENTCODE,RCLEFT,RCTOP,RCRIGHT,RCBOTTOM,FLGDRAW) VALUES ($L,0,$((X+10)),1950,$((X+950)),1050,0);
	INSERT INTO GROUP16_EL VALUES ($L,2,$L,0,0,0);"
done
