-- Template RASPLOT database (rasplot.mdb). The build makes the SQLite file from this text.
-- Jet types: REAL = Single, DOUBLE = Double, INTEGER = Long, TEXT/VARCHAR(n) = Text (compared without case).
CREATE TABLE [working]([river] TEXT COLLATE NOCASE,[reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,[lengthchnl] REAL,[cumdist] REAL,
 [minchel] REAL,[lowchord] REAL,[highchord] REAL,[labelletter] VARCHAR(10) COLLATE NOCASE,[labeltext] VARCHAR(80) COLLATE NOCASE,
 [ID] INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE [workheader]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[CommunityName] TEXT COLLATE NOCASE,[CountyName] TEXT COLLATE NOCASE,
 [StateName] TEXT COLLATE NOCASE,[StreamName] TEXT COLLATE NOCASE,[StreamDistanceLabel] TEXT COLLATE NOCASE,[Starting] REAL,[Ending] REAL,[HorizontalScale] REAL,
 [VerticalScale] REAL,[Unit] TEXT COLLATE NOCASE,[StartPanelNo] INTEGER,[VerticalDatum] TEXT COLLATE NOCASE,[tableName] TEXT COLLATE NOCASE,[tableTitle] TEXT COLLATE NOCASE);
CREATE TABLE [panel]([panel] INTEGER,[StartingStation] REAL,[EndingStation] REAL,[StartingElevation] REAL,
 [EndingElevation] REAL,[OrginX] REAL,[OrginY] REAL,[HScale] REAL,[VScale] REAL,
 [ID] INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE [landmark]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[CumulativeDistance] REAL,[Elevation] REAL,[Text] TEXT COLLATE NOCASE,
 [Orientation] VARCHAR(1) COLLATE NOCASE,[adjusted] VARCHAR(1) COLLATE NOCASE,[underline] VARCHAR(1) COLLATE NOCASE);
CREATE TABLE [profiles]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[profileName] TEXT COLLATE NOCASE,[frequency] TEXT COLLATE NOCASE,
 [backwaterElev] TEXT COLLATE NOCASE,[backwaterText] TEXT COLLATE NOCASE);
CREATE TABLE [hecrasInfo]([project] TEXT COLLATE NOCASE,[title] TEXT COLLATE NOCASE,[version] TEXT COLLATE NOCASE,[planFile] TEXT COLLATE NOCASE,[planTitle] TEXT COLLATE NOCASE,
 [geometryFile] TEXT COLLATE NOCASE,[geometryTitle] TEXT COLLATE NOCASE,[flowFile] TEXT COLLATE NOCASE,[flowTitle] TEXT COLLATE NOCASE,[description] TEXT COLLATE NOCASE,[unit] TEXT COLLATE NOCASE,
 [floodwayPlanFile] TEXT COLLATE NOCASE,[floodwayProfile] TEXT COLLATE NOCASE);
CREATE TABLE [floodway]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[RS] REAL,[Struc] TEXT COLLATE NOCASE,
 [Profile] TEXT COLLATE NOCASE,[wsElev] REAL,[chStaL] REAL,[chStaR] REAL,[leftStaEff] REAL,[rightStaEff] REAL,[topWidthAct] REAL,
 [qTotal] REAL,[areaVal] REAL,[velTotal] REAL,[profDeltaWs] REAL,[centerStaDistL] REAL,[centerSta] REAL,
 [centerStaDistR] REAL,[encroachStaL] REAL,[encroachStaR] REAL,[Regulatory] REAL,[width] REAL,[area] REAL,
 [velocity] REAL,[elev_diff] REAL,[elev_with_fw] REAL,[elev_without_fw] REAL,[letter_note] TEXT COLLATE NOCASE DEFAULT '',
 [distance_note] TEXT COLLATE NOCASE DEFAULT '',[width_note] TEXT COLLATE NOCASE DEFAULT '',[area_note] TEXT COLLATE NOCASE DEFAULT '',
 [velocity_note] TEXT COLLATE NOCASE DEFAULT '',[regulatory_note] TEXT COLLATE NOCASE DEFAULT '',[withoutfloodway_note] TEXT COLLATE NOCASE DEFAULT '',
 [withfloodway_note] TEXT COLLATE NOCASE DEFAULT '',[increase_note] TEXT COLLATE NOCASE DEFAULT '');
CREATE TABLE [noteText]([noteNumber] TEXT COLLATE NOCASE,[noteText] TEXT COLLATE NOCASE);
CREATE TABLE [noteField]([fieldName] TEXT COLLATE NOCASE,[noteNumber] TEXT COLLATE NOCASE);
CREATE TABLE [page]([pageNum] INTEGER,[note1] TEXT COLLATE NOCASE,[note1_text] TEXT COLLATE NOCASE,[note2] TEXT COLLATE NOCASE,[note2_text] TEXT COLLATE NOCASE,[note3] TEXT COLLATE NOCASE,
 [note3_text] TEXT COLLATE NOCASE,[note4] TEXT COLLATE NOCASE,[note4_text] TEXT COLLATE NOCASE,[letter_note] TEXT COLLATE NOCASE,[distance_note] TEXT COLLATE NOCASE,[width_note] TEXT COLLATE NOCASE,
 [area_note] TEXT COLLATE NOCASE,[velocity_note] TEXT COLLATE NOCASE,[regulatory_note] TEXT COLLATE NOCASE,[without floodway_note] TEXT COLLATE NOCASE,[with floodway_note] TEXT COLLATE NOCASE,
 [increase_note] TEXT COLLATE NOCASE,[streamName] TEXT COLLATE NOCASE,[tbName] TEXT COLLATE NOCASE,[commName] TEXT COLLATE NOCASE,[coName] TEXT COLLATE NOCASE);
CREATE TABLE [printtable]([cross section] REAL,[letter] TEXT COLLATE NOCASE,[distance] REAL,[width] REAL,[area] REAL,[velocity] REAL,
 [regulatory] REAL,[without floodway] REAL,[with floodway] REAL,[increase] REAL,[letter_note] TEXT COLLATE NOCASE,
 [distance_note] TEXT COLLATE NOCASE,[width_note] TEXT COLLATE NOCASE,[area_note] TEXT COLLATE NOCASE,[velocity_note] TEXT COLLATE NOCASE,[regulatory_note] TEXT COLLATE NOCASE,
 [without floodway_note] TEXT COLLATE NOCASE,[with floodway_note] TEXT COLLATE NOCASE,[increase_note] TEXT COLLATE NOCASE);
-- scratch tables
CREATE TABLE [BANK]([id] INTEGER PRIMARY KEY AUTOINCREMENT,[River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,
 [leftstation] REAL,[rightstation] REAL,[centerstation] REAL,[lowchordelevation] REAL,[highchordelevation] REAL);
CREATE TABLE [GR]([River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,[Station] REAL,[Elevation] REAL,[seq] INTEGER);
CREATE TABLE [ROAD]([River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,[STATION] REAL,[HI] REAL,[LO] REAL,
 [seq] INTEGER);
CREATE TABLE [CULVERT]([River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,[distup] REAL,[deckwidth] REAL,[Rise] REAL,
 [Span] REAL,[streamelevation] REAL,[culvupdist] REAL,[culvuplength] REAL,[centerlinestation] REAL,
 [culvertshape] TEXT COLLATE NOCASE,[culvertchart] REAL,[numBarrels] INTEGER,[depthblock] REAL,[highchord] REAL,[lowchord] REAL);
CREATE TABLE [MULTIOPEN]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[RS] REAL,[openType] TEXT COLLATE NOCASE,
 [group] INTEGER,[leftStagnUp] REAL,[rightStagnUp] REAL,[leftStagnDn] REAL,[rightStagnDn] REAL);
CREATE TABLE [INLINEWEIR]([ID] INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE [CONTROL]([River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[rs] REAL);
CREATE TABLE [JUNCTION]([junctionName] TEXT COLLATE NOCASE,[junctionDesc] TEXT COLLATE NOCASE,[junctionUp] TEXT COLLATE NOCASE,[junctionDn] TEXT COLLATE NOCASE,
 [junctionLength] REAL);
CREATE TABLE [LATERALWEIR]([river] TEXT COLLATE NOCASE,[reach] TEXT COLLATE NOCASE,[rs] REAL,[status] INTEGER,[type] INTEGER,[station] REAL,
 [elevation] REAL);
CREATE TABLE [connection]([river] TEXT COLLATE NOCASE,[reach] TEXT COLLATE NOCASE,[JunctionUp] VARCHAR(16) COLLATE NOCASE,[JunctionDn] VARCHAR(16) COLLATE NOCASE,[ReachX1] REAL,
 [ReachY1] REAL,[ReachX2] REAL,[ReachY2] REAL,[textx] DOUBLE,[texty] DOUBLE);
CREATE TABLE [Hecras41]([varID] INTEGER,[varName_short] TEXT COLLATE NOCASE,[output] TEXT COLLATE NOCASE,[not_used] TEXT COLLATE NOCASE,[struc] TEXT COLLATE NOCASE);
CREATE TABLE [HecrasOutput]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[RS] REAL,[Struc] TEXT COLLATE NOCASE,
 [Profile] TEXT COLLATE NOCASE,[ws_elev] REAL,[eg_elev] REAL,[length_chnl] REAL,[min_ch_el] REAL,[culv_ws_outlet] REAL,
 [culv_inv_el_dn] REAL,[culv_ws_inlet] REAL,[culv_inv_el_up] REAL,[q_culv_group] REAL,[q_weir] REAL);
CREATE TABLE [waterelevation]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[river] TEXT COLLATE NOCASE,[reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,
 [lengthchnl] REAL,[cumdist] REAL,[minchel] REAL,[lowchord] REAL,[highchord] REAL,[labelletter] VARCHAR(10) COLLATE NOCASE,
 [labeltext] VARCHAR(80) COLLATE NOCASE,[culvwsout] REAL,[culvinveldn] REAL,[culvwsin] REAL,[culvinvelup] REAL,[culvq] REAL,
 [culvweir] REAL,[culvertshape] TEXT COLLATE NOCASE,[distup] REAL,[deckwidth] REAL,[culvupdist] REAL,[culvlength] REAL,[rise] REAL,
 [span] REAL);
CREATE TABLE [master]([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[River] TEXT COLLATE NOCASE,[Reach] TEXT COLLATE NOCASE,[rs] REAL,[struc] TEXT COLLATE NOCASE,
 [profile] TEXT COLLATE NOCASE,[profNo] INTEGER,[nodename] TEXT COLLATE NOCASE,[wselev] REAL,[egel] REAL,[lengthchnl] REAL,[minchel] REAL,
 [culvwsout] REAL,[culvinveldn] REAL,[culvwsin] REAL,[culvinvelup] REAL,[culvq] REAL,[qweir] REAL,[highchordup] REAL,
 [lowchordup] REAL,[highchorddn] REAL,[lowchorddn] REAL,[culvertflowtype] TEXT COLLATE NOCASE,[finalculvwsin] REAL,
 [finalculvwsout] REAL,[depthblock] REAL,[culvertshape] TEXT COLLATE NOCASE,[culvertchart] REAL,[numberofbarrels] INTEGER);
CREATE TABLE [pipeArch]([rise] REAL,[area] REAL);
INSERT INTO [noteText] VALUES ('1',''),('2',''),('3',''),('4','');
INSERT INTO [noteField] VALUES ('Letter',''),('Distance',''),('Width',''),('Area',''),('Velocity',''),
 ('Regulatory',''),('Without Floodway',''),('With Floodway',''),('Increase','');
-- Output variables read from the HEC-RAS controller: varID is the controller's variable number (2 is the
-- water surface elevation), varName_short the HecrasOutput column. A NULL struc reads the variable at every
-- node type; a failed read stores -9999.
INSERT INTO [Hecras41] VALUES (2,'ws_elev','O',NULL,NULL),(3,'eg_elev','O',NULL,NULL),(4,'length_chnl','O',NULL,NULL),
 (5,'min_ch_el','O',NULL,NULL),(6,'culv_ws_outlet','O',NULL,NULL),(7,'culv_inv_el_dn','O',NULL,NULL),
 (8,'culv_ws_inlet','O',NULL,NULL),(10,'culv_inv_el_up','O',NULL,NULL),(11,'q_culv_group','O',NULL,NULL),
 (12,'q_weir','O',NULL,NULL);
