-- Stand-in database: schema and seed data the TDS stand-in (server.py) loads into a fresh sqlite3 file at each start.
-- Web files named here are served by the nginx stand-in (stubs/www on http://localhost:8080/).

CREATE TABLE Tab_Version (Version TEXT NOT NULL, DownLoadUrl TEXT, FileUrl TEXT);
-- the 'setup' row (FileUrl) names the newest version and its address; the current version's row names its update package
INSERT INTO Tab_Version VALUES ('1.0.0.1', 'http://localhost:8080/update/PXUpdate.zip', 'setup');
INSERT INTO Tab_Version VALUES ('1.0.0.0', 'http://localhost:8080/update/PXUpdate.zip', 'update');
-- the newest version's own row: it has no newer package to name
INSERT INTO Tab_Version VALUES ('1.0.0.1', '', 'update');

CREATE TABLE Tab_VideoType (ID INTEGER PRIMARY KEY, Name TEXT NOT NULL, ParentID INTEGER NOT NULL DEFAULT 0);
INSERT INTO Tab_VideoType VALUES (1, '办公室运动操', 0);
INSERT INTO Tab_VideoType VALUES (2, '颈椎保健', 0);
INSERT INTO Tab_VideoType VALUES (3, '眼睛保健', 0);
INSERT INTO Tab_VideoType VALUES (4, '颈部拉伸', 2);
INSERT INTO Tab_VideoType VALUES (5, '肩颈按摩', 2);
INSERT INTO Tab_VideoType VALUES (6, '眼保健操', 3);

-- routines (TypeID 1) and health videos (other TypeIDs)
CREATE TABLE Tab_Program (
  Bianhao TEXT PRIMARY KEY, Title TEXT NOT NULL, TimeLength TEXT, People TEXT, Body TEXT,
  DownLoadUrl TEXT, DefaultDup TEXT, ImageUrl TEXT, TypeID INTEGER NOT NULL,
  DownloadCnt INTEGER NOT NULL DEFAULT 0, FDownloadCnt INTEGER NOT NULL DEFAULT 0, UserCnt INTEGER NOT NULL DEFAULT 0,
  PlayCnt INTEGER NOT NULL DEFAULT 0, FPlayCnt INTEGER NOT NULL DEFAULT 0);
INSERT INTO Tab_Program (Bianhao, Title, TimeLength, People, Body, DownLoadUrl, DefaultDup, ImageUrl, TypeID) VALUES
 ('AD002', '颈肩放松操', '00分20秒', '办公室人员', '颈部、肩部', 'http://localhost:8080/sport/AD002.zip', '普通话', 'http://localhost:8080/sport/AD002.png', 1),
 ('AD003', '腰背伸展操', '00分20秒', '久坐人群', '腰部、背部', 'http://localhost:8080/sport/AD003.zip', '普通话', 'http://localhost:8080/sport/AD003.png', 1),
 ('AD005', '手腕活动操', '00分20秒', '电脑使用者', '手腕、手指', 'http://localhost:8080/sport/AD005.zip', '普通话', 'http://localhost:8080/sport/AD005.png', 1),
 ('VD001', '颈部拉伸练习', '00分20秒', '办公室人员', '颈部', 'http://localhost:8080/video/VD001.mp4', '普通话', 'http://localhost:8080/video/VD001.png', 4),
 ('VD002', '肩颈自我按摩', '00分20秒', '久坐人群', '肩部、颈部', 'http://localhost:8080/video/VD002.mp4', '普通话', 'http://localhost:8080/video/VD002.png', 5),
 ('VD003', '眼保健操', '00分20秒', '学生', '眼睛', 'http://localhost:8080/video/VD003.mp4', '普通话', 'http://localhost:8080/video/VD003.png', 6);

CREATE TABLE Tab_ProgramLanguage (Bianhao TEXT NOT NULL, Language TEXT NOT NULL, DupUrl TEXT);
INSERT INTO Tab_ProgramLanguage VALUES
 ('AD002', '普通话', 'http://localhost:8080/sport/AD002-CN.mp3'),
 ('AD003', '普通话', 'http://localhost:8080/sport/AD003-CN.mp3'),
 ('AD005', '普通话', 'http://localhost:8080/sport/AD005-CN.mp3');

-- ADType 0 = title ad (F0), 1 = trailer ad (E0), 2 = picture ad (P0)
CREATE TABLE Tab_AD (
  Code TEXT PRIMARY KEY, Url TEXT NOT NULL, Linkage TEXT, ADType INTEGER NOT NULL, Enabled INTEGER NOT NULL DEFAULT 1,
  ClickCnt INTEGER NOT NULL DEFAULT 0, ExposalCnt INTEGER NOT NULL DEFAULT 0);
INSERT INTO Tab_AD (Code, Url, Linkage, ADType, Enabled) VALUES
 ('F0001', 'http://localhost:8080/ad/F0001.mp4', 'http://localhost:8080/', 0, 1),
 ('E0001', 'http://localhost:8080/ad/E0001.mp4', 'http://localhost:8080/', 1, 1),
 ('P0001', 'http://localhost:8080/ad/P0001.png', 'http://localhost:8080/', 2, 1),
 ('P0002', 'http://localhost:8080/ad/P0002.png', 'http://localhost:8080/', 2, 0);
CREATE TABLE Tab_ADLog (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, IP TEXT, Action TEXT, LogTime TEXT);

CREATE TABLE Tab_Logon (ID INTEGER PRIMARY KEY AUTOINCREMENT, IP TEXT, IsNewUser INTEGER, IsLogon TEXT, LogTime TEXT);

CREATE TABLE Tab_TimeStartup (ID INTEGER PRIMARY KEY, TimeStartupCnt INTEGER NOT NULL DEFAULT 0,
  MonkeyPromptCnt INTEGER NOT NULL DEFAULT 0, AppStartupCnt INTEGER NOT NULL DEFAULT 0);
INSERT INTO Tab_TimeStartup (ID) VALUES (1);

-- stored procedures: each body runs with the call's parameters (@Code, @IP, ...)
CREATE TABLE Sys_Procedure (Name TEXT PRIMARY KEY, Body TEXT NOT NULL);
INSERT INTO Sys_Procedure VALUES
 ('sp_AD_AddClickCnt', 'UPDATE Tab_AD SET ClickCnt = ClickCnt + 1 WHERE Code = @Code;
   INSERT INTO Tab_ADLog (Code, IP, Action, LogTime) VALUES (@Code, @IP, ''click'', getdate());'),
 ('sp_AD_AddExposalCnt', 'UPDATE Tab_AD SET ExposalCnt = ExposalCnt + 1 WHERE Code = @Code;
   INSERT INTO Tab_ADLog (Code, IP, Action, LogTime) VALUES (@Code, @IP, ''exposal'', getdate());'),
 ('sp_Program_AddDownloadCnt', 'UPDATE Tab_Program SET DownloadCnt = DownloadCnt + 1 WHERE Bianhao = @Code AND TypeID = 1;'),
 ('sp_Program_AddFDownloadCnt', 'UPDATE Tab_Program SET FDownloadCnt = FDownloadCnt + 1 WHERE Bianhao = @Code AND TypeID = 1;'),
 ('sp_Program_AddUserCnt', 'UPDATE Tab_Program SET UserCnt = UserCnt + 1 WHERE Bianhao = @Code AND TypeID = 1;'),
 ('sp_Program_AddPlayCnt', 'UPDATE Tab_Program SET PlayCnt = PlayCnt + 1 WHERE Bianhao = @Code AND TypeID = 1;'),
 ('sp_Program_AddFPlayCnt', 'UPDATE Tab_Program SET FPlayCnt = FPlayCnt + 1 WHERE Bianhao = @Code AND TypeID = 1;'),
 ('sp_Video_AddDownloadCnt', 'UPDATE Tab_Program SET DownloadCnt = DownloadCnt + 1 WHERE Bianhao = @Code AND TypeID <> 1;'),
 ('sp_Video_AddFDownloadCnt', 'UPDATE Tab_Program SET FDownloadCnt = FDownloadCnt + 1 WHERE Bianhao = @Code AND TypeID <> 1;'),
 ('sp_Video_AddPlayCnt', 'UPDATE Tab_Program SET PlayCnt = PlayCnt + 1 WHERE Bianhao = @Code AND TypeID <> 1;'),
 ('sp_Video_AddFPlayCnt', 'UPDATE Tab_Program SET FPlayCnt = FPlayCnt + 1 WHERE Bianhao = @Code AND TypeID <> 1;'),
 ('sp_TimeStartup_AddTimeStartupCnt', 'UPDATE Tab_TimeStartup SET TimeStartupCnt = TimeStartupCnt + 1;'),
 ('sp_TimeStartup_AddMonkeyPromptCnt', 'UPDATE Tab_TimeStartup SET MonkeyPromptCnt = MonkeyPromptCnt + 1;'),
 ('sp_TimeStartup_AddAppStartupCnt', 'UPDATE Tab_TimeStartup SET AppStartupCnt = AppStartupCnt + 1;'),
 ('sp_Logoner', 'INSERT INTO Tab_Logon (IP, IsNewUser, IsLogon, LogTime) VALUES (@IP, @IsNewUser, @IsLogon, getdate());');
