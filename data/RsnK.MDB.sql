-- RsnK.MDB, the master database beside the programs (and in the folder ROSEN.INI [SET] Path names).
-- AttMdb: one row per installed data group (written by the installer and PellaTia).
CREATE TABLE AttMdb ([Title] VARCHAR(50) NOT NULL, [RootPath] VARCHAR(254) NOT NULL, [Identity] VARCHAR(4) NOT NULL,
	[Date] VARCHAR(8), BaseIdentity CHAR(255), DBVer CHAR(255), Map CHAR(4));
