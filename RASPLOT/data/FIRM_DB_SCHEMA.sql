-- Template FIRM database (FIRM_DB_SCHEMA.mdb, Appendix L tables). The build makes the SQLite file from this text.
CREATE TABLE [L_XS]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[xs_ln_id] TEXT COLLATE NOCASE,[seq] TEXT COLLATE NOCASE,[wtr_nm] TEXT COLLATE NOCASE,
 [stream_stn] DOUBLE,[xs_ltr] TEXT COLLATE NOCASE,[xs_ln_typ] TEXT COLLATE NOCASE,[wsel_reg] DOUBLE,[strmbed_el] DOUBLE,[model_id] TEXT COLLATE NOCASE,
 [len_unit] TEXT COLLATE NOCASE,[v_datum] TEXT COLLATE NOCASE,[profxs_txt] TEXT COLLATE NOCASE,[start_id] TEXT COLLATE NOCASE);
CREATE TABLE [L_XS_Elev]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[xs_elev_id] TEXT COLLATE NOCASE,[xs_ln_id] TEXT COLLATE NOCASE,
 [event_typ] TEXT COLLATE NOCASE,[wsel] DOUBLE,[fw_width] DOUBLE,[area_unit] TEXT COLLATE NOCASE,[xs_area] DOUBLE,[velocity] DOUBLE,[vel_unit] TEXT COLLATE NOCASE,
 [wsel_fldwy] DOUBLE,[wsel_wofwy] DOUBLE,[wsel_incrs] DOUBLE,[ne_width_l] DOUBLE,[ne_width_r] DOUBLE,
 [calc_wo_bw] TEXT COLLATE NOCASE,[levee_tf] TEXT COLLATE NOCASE,[len_unit] TEXT COLLATE NOCASE,[v_datum] TEXT COLLATE NOCASE);
CREATE TABLE [L_XS_Struct]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[xs_str_id] TEXT COLLATE NOCASE,[xs_ln_id] TEXT COLLATE NOCASE,
 [wtr_nm] TEXT COLLATE NOCASE,[str_stn] DOUBLE,[strmbed_el] DOUBLE,[struct_typ] TEXT COLLATE NOCASE,[struc_face] TEXT COLLATE NOCASE,[lo_chrd_el] DOUBLE,
 [hi_chrd_el] DOUBLE,[len_unit] TEXT COLLATE NOCASE,[v_datum] TEXT COLLATE NOCASE);
CREATE TABLE [L_Profil_Label]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[proflbl_id] TEXT COLLATE NOCASE,[wtr_nm] TEXT COLLATE NOCASE,
 [stream_stn] DOUBLE,[elev] DOUBLE,[descr] TEXT COLLATE NOCASE,[orient] TEXT COLLATE NOCASE,[adjusted] TEXT COLLATE NOCASE,[underline] TEXT COLLATE NOCASE,[len_unit] TEXT COLLATE NOCASE,
 [v_datum] TEXT COLLATE NOCASE);
CREATE TABLE [L_Profil_Bkwtr_El]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[prof_bw_id] TEXT COLLATE NOCASE,[wtr_nm] TEXT COLLATE NOCASE,
 [event_typ] TEXT COLLATE NOCASE,[bkwtr_wsel] DOUBLE,[len_unit] TEXT COLLATE NOCASE,[v_datum] TEXT COLLATE NOCASE);
CREATE TABLE [L_Stn_Start]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[start_id] TEXT COLLATE NOCASE,[start_desc] TEXT COLLATE NOCASE);
CREATE TABLE [L_Profil_Panel]([objectid] INTEGER PRIMARY KEY AUTOINCREMENT,[wtr_nm] TEXT COLLATE NOCASE,[panel_no] INTEGER,
 [fis_pan_no] TEXT COLLATE NOCASE,[start_stn] DOUBLE,[end_stn] DOUBLE,[start_elev] DOUBLE,[end_elev] DOUBLE,[origin_x] DOUBLE,
 [origin_y] DOUBLE,[h_scale] DOUBLE,[v_scale] DOUBLE,[len_unit] TEXT COLLATE NOCASE,[v_datum] TEXT COLLATE NOCASE);
