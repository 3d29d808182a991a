-- Stand-in data for the back office's database (通娱后台服务器): the room states and room list
-- that the program reads. Not the back office itself; a few rooms whose controllers are the
-- controller stand-in's addresses 127.0.0.2 .. 127.0.0.4.
CREATE TABLE BL_TBL_RoomStateInfo (
    RoomName NVARCHAR(50),
    RoomState NVARCHAR(10),
    RoomStateName NVARCHAR(50)
)
GO
CREATE TABLE BL_TBL_RoomInfo (
    RoomSpellCode NVARCHAR(50),
    SortNo INT,
    statusValue NVARCHAR(10),
    RoomSortName NVARCHAR(50),
    AreaName NVARCHAR(50),
    RoomName NVARCHAR(50),
    RoomIP NVARCHAR(20),
    LControlBoxIp NVARCHAR(20)
)
GO
CREATE VIEW BL_V_RoomInfo AS
SELECT RoomSpellCode, SortNo, statusValue, RoomSortName, AreaName, RoomName, RoomIP, LControlBoxIp FROM BL_TBL_RoomInfo
GO
INSERT INTO BL_TBL_RoomInfo VALUES (N'V801', 1, N'启用', N'小包', N'A区', N'V801', N'127.0.0.2', N'127.0.0.2');
INSERT INTO BL_TBL_RoomInfo VALUES (N'V802', 2, N'启用', N'中包', N'A区', N'V802', N'127.0.0.3', N'127.0.0.3');
INSERT INTO BL_TBL_RoomInfo VALUES (N'V803', 3, N'启用', N'大包', N'B区', N'V803', N'127.0.0.4', N'127.0.0.4');
INSERT INTO BL_TBL_RoomStateInfo VALUES (N'V801', N'1', N'空闲');
INSERT INTO BL_TBL_RoomStateInfo VALUES (N'V802', N'1', N'空闲');
INSERT INTO BL_TBL_RoomStateInfo VALUES (N'V803', N'1', N'空闲');
GO
