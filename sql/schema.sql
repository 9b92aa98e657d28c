-- schema.sql: the SQL Server (T-SQL) tables used by the DbSql library (src/*.cs).
-- Columns, types and column order are derived from the SQL the library sends and the
-- readers of its results; tables whose rows are read by ordinal keep that reader's order.
-- The library names tables as <database>.dbo.<table>; the comment above each table says
-- which appSettings database name prefixes it (Whgj, Owuhai, Renvora, Photo) or the Wx
-- connection. All of them may map to one database. Batches are separated by GO.

-- database: Whgj (BzDyxxRepository)
CREATE TABLE bz_dyxx (
    xxid varchar(50),
    xxlb varchar(50),
    xxdm varchar(50),
    xxjx nvarchar(200),
    xxmc nvarchar(200),
    wx bit,
    dx bit,
    ty bit,
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    zjr nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime,
    yhid varchar(50)
)
GO

-- database: Whgj (ModuleDao; order fixed by ModuleDao.GetModel(DbDataReader))
CREATE TABLE bz_glmk (
    mkid int,
    dm varchar(50),
    yycx nvarchar(200),
    cxmc nvarchar(200),
    syzt bit,
    ver varchar(50),
    bbh datetime,
    last_modified datetime
)
GO

-- database: Whgj (OperationObjectDataAccess; order fixed by OperationObjectDataAccess.GetModel(DbDataReader))
CREATE TABLE bz_qxgl_czdx (
    sjid int,
    dxid varchar(50),
    dxlbid varchar(50),
    dxlbdm varchar(50),
    dxdm varchar(50),
    dxmc nvarchar(200),
    syzt bit,
    zt tinyint NOT NULL DEFAULT 0,
    hsz bit,
    rz bit,
    bm varchar(50),
    dbll varchar(200),
    bbh datetime,
    xz bit,
    xg bit,
    sc bit,
    cx bit,
    dc bit,
    dr bit,
    sh bit,
    bh bit,
    blsh bit,
    tj bit,
    fx bit,
    tb bit,
    qt1 bit,
    qt2 bit,
    qt3 bit,
    qt4 bit,
    qt5 bit,
    zx bit,
    last_modified datetime
)
GO

-- database: Whgj (OperationTypeDataAccess; insert/update without prefix; order fixed by OperationTypeDataAccess.GetModel(DbDataReader))
CREATE TABLE bz_qxgl_czlx (
    lxid varchar(50),
    sx varchar(50),
    lxdm varchar(50),
    lxmc nvarchar(200),
    yyzt bit,
    last_modified datetime
)
GO

-- database: Whgj (ObjectCategoryRepository, OperationObjectDataAccess, OperatorAccess; insert/update without prefix;
-- order fixed by ObjectCategoryRepository.GetModel(DbDataReader))
CREATE TABLE bz_qxgl_dxlb (
    dxlbid varchar(50),
    dxlbdm varchar(50),
    dxlbmc nvarchar(200),
    syzt bit,
    zt tinyint NOT NULL DEFAULT 0,
    bbh datetime,
    last_modified datetime
)
GO

-- database: Whgj (named without prefix, only in OperatorAccess's unused query constants)
CREATE TABLE bz_xzjb (
    xzjb tinyint,
    xzmc nvarchar(200)
)
GO

-- database: Whgj (PersonnelDataAccess, OperatorAccess2)
CREATE TABLE dm_dw_rydm (
    ryid varchar(50),
    bbh datetime,
    dwid varchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    dm varchar(50),
    xm nvarchar(200),
    pybm varchar(50),
    xb nvarchar(50),
    csrq datetime,
    gj nvarchar(50),
    mz nvarchar(50),
    whcd nvarchar(50),
    lb nvarchar(50),
    zc nvarchar(50),
    zw nvarchar(50),
    lxdh varchar(50),
    qq varchar(50),
    dzyx varchar(200),
    jtzz nvarchar(200),
    jcd nvarchar(200),
    bz nvarchar(200),
    cjrq datetime,
    cjczyid varchar(50),
    cjczyxm nvarchar(200),
    gxrq datetime,
    gxczyid varchar(50),
    gxczyxm nvarchar(200),
    scrq datetime,
    scczyid varchar(50),
    scczyxm nvarchar(200),
    sctx nvarchar(200),
    sy_xz bit,
    cjjqid varchar(50),
    jqid varchar(50),
    ks nvarchar(200),
    zjlx nvarchar(50),
    zjhm varchar(50),
    qypt_id varchar(50),
    qypt_lx varchar(50),
    last_modified datetime,
    tb_ysc bit,
    sfz_hm varchar(50),
    yhid varchar(50)
)
GO

-- database: Whgj (Dmdwdm, OperatorAccess, OperatorAccess2, PersonnelDataAccess; also named without prefix)
CREATE TABLE dm_dwdm (
    dwid varchar(50),
    dqid varchar(50),
    gl bit,
    gl_jb tinyint,
    gl_jbmc nvarchar(200),
    dqid_xq varchar(50),
    dm varchar(50),
    mc nvarchar(200),
    pybm varchar(50),
    dwlb nvarchar(50),
    xzjb tinyint,
    xzjbmc nvarchar(200),
    yylb nvarchar(50),
    yyjb nvarchar(50),
    syz nvarchar(50),
    sd bit,
    ty bit,
    zt tinyint NOT NULL DEFAULT 0,
    jcd nvarchar(200),
    yh nvarchar(200),
    dwyh bit,
    khd bit,
    zlkhd bit,
    yzbm varchar(50),
    lxdh varchar(50),
    lxr nvarchar(200),
    frdb nvarchar(200),
    frdb_lxdh varchar(50),
    dz nvarchar(200),
    dzyx varchar(200),
    wz varchar(200),
    lxqq varchar(50),
    bz nvarchar(200),
    cjczyid varchar(50),
    cjrq datetime,
    gxczyid varchar(50),
    gxrq datetime,
    scrq datetime,
    scczyid varchar(50),
    bbh datetime,
    qypt_id varchar(50),
    qypt_lx varchar(50),
    last_modified datetime,
    xzdqid varchar(50),
    xzdqid_xq varchar(50),
    yhid varchar(50)
)
GO

-- database: Whgj (DyxxDataAccess)
CREATE TABLE dm_dyxx (
    yhid varchar(50),
    xxid varchar(50),
    xxlb varchar(50),
    xxdm varchar(50),
    xxjx nvarchar(200),
    xxmc nvarchar(200),
    wx bit,
    dx bit,
    ty bit,
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    dyr nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime
)
GO

-- database: Whgj (DmGrXxdyDataAccess)
CREATE TABLE dm_gr_xxdy (
    ryid varchar(50),
    xxid varchar(50),
    wx bit,
    dx bit,
    cjrq datetime,
    cjczyxm nvarchar(200),
    last_modified datetime,
    yhid varchar(50)
)
GO

-- database: Whgj (Dmdwdm, Dmgsdm)
CREATE TABLE dm_gsdm (
    dwid varchar(50),
    lid varchar(200),
    lid_f varchar(200),
    zlxh tinyint,
    xl bit,
    xl_xz varchar(50),
    xl_szxqmc nvarchar(200),
    xl_szmc nvarchar(200),
    xl_mzxqmc nvarchar(200),
    xl_mzmc nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime
)
GO

-- database: Whgj (OperatorAccess, OperatorAccess2; OperatorAccess also names it without prefix)
CREATE TABLE dm_qxgl_czy (
    czyid varchar(50),
    ryid varchar(50),
    dwid varchar(50),
    bjdm varchar(50),
    dm varchar(50),
    jcd nvarchar(200),
    mm varchar(100),
    bz nvarchar(200),
    sd bit,
    ty bit,
    zt tinyint NOT NULL DEFAULT 0,
    bbh datetime,
    czfs varchar(50),
    czysf tinyint,
    czyjbmc nvarchar(200),
    czyjb tinyint,
    cjrq datetime,
    sqczyid varchar(50),
    sqczy nvarchar(200),
    gxrq datetime,
    gxczyid varchar(50),
    scrq datetime,
    scczyid varchar(50),
    scczyxm nvarchar(200),
    sctx nvarchar(200),
    sy_xz bit,
    cjjqid varchar(50),
    jqid varchar(50),
    shsf bit,
    shsf_jb tinyint,
    shsf_mc nvarchar(200),
    last_modified datetime,
    tb_ysc bit,
    jsid varchar(50),
    xmmc nvarchar(200),
    xm nvarchar(200),
    xb nvarchar(50),
    mz nvarchar(50),
    lxdh varchar(50),
    dzyx varchar(200),
    qq varchar(50),
    modifytype varchar(50)
)
GO

-- database: Whgj (OperatorAccess2, RoleRepository, OperatorAccess)
CREATE TABLE dm_qxgl_czyjs (
    czyid varchar(50),
    jsid varchar(50),
    bbh datetime,
    scrq datetime,
    scczyid varchar(50),
    scczyxm nvarchar(200),
    sctx nvarchar(200),
    sy_xz bit,
    cjjqid varchar(50),
    jqid varchar(50),
    dwid varchar(50),
    last_modified datetime
)
GO

-- database: Whgj (RoleRepository, OperatorAccess; order fixed by RoleRepository.GetModel(DbDataReader))
CREATE TABLE dm_qxgl_js (
    jsid varchar(50),
    xmmc nvarchar(200),
    jb tinyint,
    jbmc nvarchar(200),
    jsdm varchar(50),
    jsmc nvarchar(200),
    sm nvarchar(200),
    czyid varchar(50),
    czyxm nvarchar(200),
    cjrq datetime,
    gxrq datetime,
    sd bit,
    zt tinyint NOT NULL DEFAULT 0,
    ty bit,
    lb varchar(50),
    bbh datetime,
    gd bit,
    last_modified datetime
)
GO

-- database: Whgj (RoleObjectCategoryRepository, ObjectCategoryRepository, RoleRepository, OperatorAccess;
-- order fixed by RoleObjectCategoryRepository.GetModel(DbDataReader))
CREATE TABLE dm_qxgl_js_czdx_lb (
    jsid varchar(50),
    dxlbid varchar(50),
    syzt bit,
    zt tinyint NOT NULL DEFAULT 0,
    bbh datetime,
    last_modified datetime
)
GO

-- database: Whgj (RoleOperationDao, OperationObjectDataAccess, RoleRepository, OperatorAccess;
-- order fixed by RoleOperationDao.GetModel(DbDataReader))
CREATE TABLE dm_qxgl_js_czdx_qx (
    jsid varchar(50),
    dxid varchar(50),
    bbh datetime,
    xz bit,
    xg bit,
    sc bit,
    cx bit,
    dc bit,
    dr bit,
    sh bit,
    bh bit,
    blsh bit,
    tj bit,
    fx bit,
    tb bit,
    qt1 bit,
    qt2 bit,
    qt3 bit,
    qt4 bit,
    qt5 bit,
    zx bit,
    syzt bit,
    zt tinyint NOT NULL DEFAULT 0,
    last_modified datetime
)
GO

-- database: Whgj (RoleModuleDao, ModuleDao, RoleRepository; order fixed by RoleModuleDao.GetModel(DbDataReader))
CREATE TABLE dm_qxgl_js_glmk (
    jsid varchar(50),
    mkid int,
    bbh datetime,
    last_modified datetime
)
GO

-- database: Whgj (SbzcDataAccess)
CREATE TABLE dm_sbzc_b (
    zcid varchar(50),
    sbid varchar(50),
    kind nvarchar(50),
    code varchar(50),
    mcode varchar(50),
    name nvarchar(200),
    companyguid varchar(50),
    vehid varchar(50),
    serial varchar(50),
    dserial varchar(50),
    mdate datetime,
    reged bit,
    rdate datetime,
    used bit,
    udate datetime,
    yhid varchar(50),
    unactive bit,
    uareason nvarchar(200),
    uatime datetime,
    uaperston nvarchar(200),
    cjrq datetime,
    cjczyxm nvarchar(200),
    last_modified datetime,
    zt tinyint NOT NULL DEFAULT 0
)
GO

-- database: Whgj (TzDataAccess; TblDicEmployee reaches it through DataBaseGalvovia)
CREATE TABLE dm_tz (
    tzid varchar(50),
    ryid varchar(50),
    xh tinyint,
    dtz varchar(max),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    yhid varchar(50)
)
GO

-- database: Whgj (VehicleCheckDao)
CREATE TABLE dm_vehczja (
    sjid varchar(50),
    vehid varchar(50),
    sbid varchar(50),
    adate datetime,
    aperson nvarchar(200),
    unactive bit,
    utim datetime,
    uperson nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime,
    yhid varchar(50)
)
GO

-- database: Whgj (Dmvehicle)
CREATE TABLE dm_vehicle (
    vehid varchar(50),
    code varchar(50),
    platnumb nvarchar(50),
    mototype nvarchar(50),
    motokind nvarchar(50),
    brand nvarchar(200),
    brandkind nvarchar(200),
    buytime datetime,
    companyguid varchar(50),
    used bit,
    udate datetime,
    unactive bit,
    uareason nvarchar(200),
    uatime datetime,
    uaperson nvarchar(200),
    yhid varchar(50),
    taxi bit,
    owner nvarchar(200),
    owner_name nvarchar(200),
    owner_sex nvarchar(50),
    owner_birthday datetime,
    owner_cardid varchar(50),
    owner_tel varchar(50),
    owner_time datetime,
    owner_agent nvarchar(200),
    owner_cost decimal(18,2),
    owner_costunit nvarchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime
)
GO

-- database: Whgj (VehygDataAccess; TblDicEmployee reaches it through DataBaseGalvovia)
CREATE TABLE dm_vehyg (
    sjid varchar(50),
    vehid varchar(50),
    ygid varchar(50),
    adate datetime,
    aperson nvarchar(200),
    unactive bit,
    utime datetime,
    uperson nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime,
    yhid varchar(50)
)
GO

-- database: Whgj (UserSettingsStore)
CREATE TABLE dm_xtsz (
    yhid varchar(50),
    sjid varchar(50),
    mkid int,
    yycx nvarchar(200),
    dm varchar(50),
    mc nvarchar(200),
    ty bit,
    xs bit,
    gd bit,
    khd bit,
    lx varchar(50),
    dqz nvarchar(200),
    mrz nvarchar(200),
    qzfw nvarchar(200),
    bz nvarchar(200),
    tyrq datetime,
    tyczyid varchar(50),
    tyczyxm nvarchar(200),
    last_modified datetime,
    zt tinyint NOT NULL DEFAULT 0
)
GO

-- database: Whgj (GqjcDataAccess)
CREATE TABLE dm_xtsz_gqjc (
    sjid varchar(50),
    yhid varchar(50),
    dm varchar(50),
    mc nvarchar(200),
    idx tinyint,
    frm varchar(200),
    qy bit,
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    tyrq datetime,
    last_modified datetime,
    except_stop bit,
    trytimes tinyint,
    gd bit
)
GO

-- database: Whgj (named without prefix by Dmdwdm.GetDataSetList and OperatorAccess; vw_user)
CREATE TABLE dm_xzdq (
    dqid varchar(50),
    bm varchar(50),
    dqmc nvarchar(200),
    lb1 nvarchar(50),
    lb2 nvarchar(50),
    lb3 nvarchar(50),
    pybm varchar(50),
    sd bit,
    dqfhmc nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0
)
GO

-- database: Whgj (named without prefix, only in OperatorAccess's unused query constant strSelectDatasetList)
CREATE TABLE dm_xzdq5 (
    dqid varchar(50),
    dqfhmc nvarchar(200)
)
GO

-- database: Whgj (YgRepository; TblDicEmployee reaches it through DataBaseGalvovia)
CREATE TABLE dm_yg (
    ygid varchar(50),
    guid varchar(50),
    gqdwguid varchar(50),
    csrq datetime,
    ytjguid varchar(50),
    tzcd int,
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime,
    rltz bit,
    xyjc_xinqi tinyint,
    yhid varchar(50)
)
GO

-- database: Whgj (YhtkRepository)
CREATE TABLE dm_yhtk (
    sjid varchar(50),
    yhid varchar(50),
    tkid varchar(50),
    ly nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200)
)
GO

-- database: Whgj (YtjDataAccess)
CREATE TABLE dm_ytj (
    ytguid varchar(50),
    sbbh varchar(50),
    xhmc nvarchar(200),
    jfsj datetime,
    zc bit,
    zcsj datetime,
    qy bit,
    qysj datetime,
    xzsj datetime,
    ly nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime,
    yhid varchar(50)
)
GO

-- database: Whgj (YtjYgDataAccess; TblDicEmployee reaches it through DataBaseGalvovia)
CREATE TABLE dm_ytjyg (
    sjid varchar(50),
    ygid varchar(50),
    ytguid varchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm nvarchar(200),
    last_modified datetime,
    yhid varchar(50)
)
GO

-- database: Whgj (SjMsgSendDao)
CREATE TABLE sj_msg_send (
    sjid varchar(50),
    dyb varchar(50),
    dybid varchar(50),
    yhid varchar(50),
    lb varchar(50),
    ryid varchar(50),
    ygid varchar(50),
    send_yhid varchar(50),
    gsdwid varchar(50),
    gsdwmc nvarchar(200),
    xm nvarchar(200),
    lxdh varchar(50),
    wx_openid varchar(50),
    xx_bt nvarchar(200),
    xx_zbt nvarchar(200),
    xx_lr nvarchar(max),
    cjrq datetime,
    fssj datetime,
    fscg bit,
    fssb bit,
    bz nvarchar(max),
    zt tinyint NOT NULL DEFAULT 0
)
GO

-- database: Whgj (named without prefix by ModuleDao.Delete)
CREATE TABLE sj_sjzt (
    bm varchar(50),
    mkid int
)
GO

-- database: Owuhai (TblAttendance)
CREATE TABLE tblAttendance (
    ID int IDENTITY(1,1),
    EmployeeGuid varchar(50),
    SignDatetime datetime,
    SignTypeSn int,
    AttendanceMemo nvarchar(200),
    InsertDateTime datetime,
    SignMAC varchar(50),
    zt tinyint NOT NULL DEFAULT 0
)
GO

-- database: Owuhai (TblCarInspectAnswer)
CREATE TABLE tblCarInspectAnswer (
    ID int IDENTITY(1,1),
    CarInspectAnswerGuid varchar(50),
    EmployeeSn varchar(50),
    head_no nvarchar(50),
    head_type_index int,
    is_has_rear bit,
    head_rear int,
    car_no nvarchar(50),
    car_type_index int,
    datetime_start datetime,
    total_mile_start float,
    today_mile_start float,
    longitude_start float,
    latitude_start float,
    address_start nvarchar(200),
    datetime_stop datetime,
    total_mile_stop float,
    today_mile_stop float,
    longitude_stop float,
    latitude_stop float,
    address_stop nvarchar(200),
    process_status_index int,
    normal_back bit,
    RightQty int,
    TotalQty int,
    MAC varchar(50),
    AnswerDatetime datetime,
    InsertDatetime datetime,
    DownloadUserName nvarchar(200),
    CompleteCheckQty int,
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Renvora (TblCarInspectAnswerDetails)
CREATE TABLE tblCarInspectAnswerDetails (
    ID int IDENTITY(1,1),
    CarInspectAnswerDetailsGuid varchar(50),
    CarInspectAnswerGuid varchar(50),
    QuestionSn varchar(50),
    EmployeeSn varchar(50),
    UserAnswer varchar(50),
    RightAnswer varchar(50),
    Score int,
    AnswerDatetime datetime,
    InsertDatetime datetime,
    isOk bit,
    CarNo nvarchar(50),
    MAC varchar(50),
    FileName nvarchar(200),
    Description nvarchar(max),
    Solution nvarchar(max),
    SolvedDate datetime,
    Finished bit,
    HandlePerson nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Owuhai (TblDicAlcoholTester, YtjDataAccess)
CREATE TABLE tblDicAlcoholTester (
    ID int IDENTITY(1,1),
    AlcoholTesterGuid varchar(50),
    AlcoholTesterSn varchar(50),
    CompanyGuid varchar(50),
    DepartmentGuid varchar(50),
    AlcoholTesterMAC varchar(50),
    AlcoholTesterAddress nvarchar(200),
    FaceActiveFile nvarchar(max),
    AlcoholTesterMemo nvarchar(200),
    HeartbeatDatetime datetime,
    InsertDatetime datetime,
    AlcoholTesterType nvarchar(50),
    ServerApkVersion varchar(50),
    ClientApkVersion varchar(50),
    ServerApkPath nvarchar(200),
    ServerApkUploadDatetime datetime,
    ClientApkDownloadDatetime datetime,
    RomFreeSpace int,
    AppVersion varchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Owuhai (TblDicCompany, Dmdwdm.SubmitDwxx)
CREATE TABLE tblDicCompany (
    ID int IDENTITY(1,1),
    CompanyGuid varchar(50),
    CompanyParentGuid varchar(50),
    CompanySn varchar(50),
    CompanyName nvarchar(200),
    CompanyValuePath varchar(max),
    CompanyMemo nvarchar(200),
    InsertDatetime datetime,
    ZoneGuid varchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Renvora (TblDicEmployee)
CREATE TABLE tblDicEmployee (
    ID int IDENTITY(1,1),
    EmployeeGuid varchar(50),
    EmployeeSn varchar(50),
    EmployeeName nvarchar(200),
    CompanyGuid varchar(50),
    DepartmentGuid varchar(50),
    EmployeeICNo varchar(50),
    EmployeeFingerData0 varchar(max),
    EmployeeFingerData1 varchar(max),
    EmployeeFingerData2 varchar(max),
    EmployeeIDCard varchar(50),
    EmployeeSex nvarchar(50),
    EmployeeMobilePhone varchar(50),
    EmployeeMemo nvarchar(200),
    InsertDatetime datetime,
    EmployeeTesterMAC varchar(200),
    DownloadTesterMAC varchar(200),
    EmployeeValid bit,
    face_photo_has bit,
    face_data_has bit,
    yhid varchar(50)
)
GO

-- database: Renvora (TblDicQuestionBank)
CREATE TABLE tblDicQuestionBank (
    ID int IDENTITY(1,1),
    QuestionBankGuid varchar(50),
    QuestionSn varchar(50),
    QuestionValidFlag int,
    QuestionGroupGuid varchar(50),
    QuestionTypeGuid varchar(50),
    Question nvarchar(max),
    RightAnswer varchar(50),
    OptionQty int,
    Option0 nvarchar(200),
    Option1 nvarchar(200),
    Option2 nvarchar(200),
    Option3 nvarchar(200),
    Option4 nvarchar(200),
    Option5 nvarchar(200),
    Option6 nvarchar(200),
    InsertDatetime datetime,
    yhid varchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    last_modified datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyxm datetime
)
GO

-- database: Renvora (TblQuestionAnswer)
CREATE TABLE tblQuestionAnswer (
    ID int IDENTITY(1,1),
    QuestionAnswerGuid varchar(50),
    EmployeeSn varchar(50),
    RightQty int,
    TotalQty int,
    MAC varchar(50),
    AnswerDatetime datetime,
    InsertDatetime datetime,
    DownloadUserName nvarchar(200),
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Owuhai (TblQuestionAnswerDetails)
CREATE TABLE tblQuestionAnswerDetails (
    ID int IDENTITY(1,1),
    QuestionAnswerGuid varchar(50),
    QuestionSn varchar(50),
    EmployeeSn varchar(50),
    UserAnswer varchar(50),
    RightAnswer varchar(50),
    Score int,
    AnswerDatetime datetime,
    InsertDatetime datetime,
    MAC varchar(50),
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Renvora (TblTestData)
CREATE TABLE tblTestData (
    ID int IDENTITY(1,1),
    TestRecNumber int,
    EmployeeSn varchar(50),
    EmployeeICNo varchar(50),
    TestDatetime datetime,
    TestValue decimal(18,2),
    TestUnitSn varchar(50),
    TestStatusSn varchar(50),
    TestTemperature decimal(18,2),
    TestSystolicPressure int,
    TestDiastolicPressure int,
    TestHeartPulse int,
    TestBodyTemperature decimal(18,2),
    TestBreathing int,
    TestBloodOxygen int,
    TestMAC varchar(50),
    TestStartupModel int,
    TestMemo nvarchar(200),
    InsertDateTime datetime,
    TestFaceScore decimal(18,2),
    TestUploaded bit,
    SignTypeSn int,
    BodyStatus int,
    BodyStatusDescription nvarchar(200),
    PsychologyStatus int,
    PsychologyStatusDescription nvarchar(200),
    Inspector nvarchar(200),
    InspectionMemo nvarchar(200),
    Reported bit,
    DownloadUserName nvarchar(200),
    DiagnosisDoctor nvarchar(200),
    DiagnosisResult nvarchar(200),
    DiagnosisDate datetime,
    GameValue int,
    GameTotal int,
    Game float,
    EmotionStatusSn varchar(50),
    EmotionAnalyse nvarchar(max),
    zt tinyint NOT NULL DEFAULT 0,
    yhid varchar(50)
)
GO

-- database: Photo (PhotoRecordStore, TblDicEmployee.SubmitOneygAllinfo)
CREATE TABLE sj_po (
    ID int IDENTITY(1,1),
    bm varchar(50),
    zj varchar(50),
    zdm varchar(50),
    po varchar(max),
    zt tinyint NOT NULL DEFAULT 0,
    dwguid varchar(50),
    cjrq datetime,
    cjczyxm nvarchar(200),
    scrq datetime,
    scczyid varchar(50),
    sccyxm nvarchar(200),
    last_modified datetime,
    ytjmac varchar(50),
    zpid varchar(50),
    yhid varchar(50)
)
GO

-- database: Wx connection string (SjMsgSendDao via DbHelper.GetOnWxopidSingle; named without prefix)
CREATE TABLE sj_wx_userInfo (
    openid varchar(50),
    telnumber varchar(50)
)
GO

-- employees (TblDicEmployee, YgRepository, YgDataAccess)
-- database: Whgj (YgDataAccess). An employee of tblDicEmployee (Renvora) with its dm_yg record and its
-- unit and department in tblDicCompany (Owuhai), the columns YgDataAccess reads. Where the databases
-- differ, prefix the three tables with their database names.
CREATE VIEW vw_dm_yg AS
SELECT em.ID AS emid, em.EmployeeGuid AS emguid, em.EmployeeSn AS emsn, em.EmployeeName AS xm,
    em.EmployeeICNo AS icno, em.EmployeeIDCard AS sfzh, em.EmployeeSex AS xb, em.EmployeeMobilePhone AS lxdh_sj,
    em.EmployeeMemo AS bz, em.EmployeeValid AS xy, em.face_photo_has AS rlzp, em.face_data_has AS rlsj,
    dw.CompanyName AS dwmc, bm.CompanyName AS bmmc, em.EmployeeTesterMAC AS ytjmac,
    yg.ygid, yg.guid, yg.tzcd, yg.zt, yg.cjrq, yg.last_modified, yg.xyjc_xinqi, yg.yhid, em.CompanyGuid AS dwid
FROM dbo.tblDicEmployee em
INNER JOIN dbo.dm_yg yg ON yg.guid = em.EmployeeGuid
LEFT JOIN dbo.tblDicCompany dw ON dw.CompanyGuid = em.CompanyGuid
LEFT JOIN dbo.tblDicCompany bm ON bm.CompanyGuid = em.DepartmentGuid
GO

-- users, unit hierarchy and personnel
-- vw_user: a unit with its region and its place in the hierarchy, in the column order of User.LoadFromReader
-- (dq_xzdqid is the region's id; position 15, dq_pybm, is not read)
CREATE VIEW vw_user AS
SELECT dw.dwid AS dw_dwid, dw.dqid AS dw_dqid, dw.dm AS dw_dm, dw.mc AS dw_mc, dw.lxdh AS dw_lxdh, dw.lxr AS dw_lxr,
    dw.jcd AS dw_jcd, dw.sd AS dw_sd, dw.zt AS dw_zt,
    dq.dqid AS dq_xzdqid, dq.bm AS dq_bm, dq.dqmc AS dq_dqmc, dq.lb1 AS dq_lb1, dq.lb2 AS dq_lb2, dq.lb3 AS dq_lb3,
    dq.pybm AS dq_pybm, dq.sd AS dq_sd, dq.zt AS dq_zt, dq.dqfhmc AS dq_fhdqmc,
    dw.dqid_xq, dw.gl, dw.gl_jb, dw.gl_jbmc, dw.xzdqid_xq, gs.lid, gs.lid_f
FROM dm_dwdm dw
    INNER JOIN dm_xzdq dq ON dq.dqid = dw.dqid
    LEFT JOIN dm_gsdm gs ON gs.dwid = dw.dwid AND gs.zt = 0
GO

-- vw_dm_gsdm: the live rows of dm_gsdm
CREATE VIEW vw_dm_gsdm AS
SELECT * FROM dm_gsdm WHERE zt = 0
GO

-- st_dwdmtree: the subtree of dm_gsdm under @dwid, the given unit first; a child's lid_f is its parent's lid,
-- a root's lid_f its own lid (or a lid no unit has), so a root's dwid_f is its own dwid
CREATE PROCEDURE st_dwdmtree @dwid varchar(50)
AS
WITH tree (dwid, lid) AS (
    SELECT dwid, lid FROM dm_gsdm WHERE zt = 0 AND dwid = @dwid
    UNION ALL
    SELECT g.dwid, g.lid FROM dm_gsdm g INNER JOIN tree t ON g.lid_f = t.lid WHERE g.zt = 0 AND g.dwid <> t.dwid
)
SELECT g.dwid, dw.dm AS dwdm, dw.mc AS dwmc, g.lid, g.lid_f, isnull(f.dwid, g.dwid) AS dwid_f, g.zlxh, g.lid AS zbm
FROM tree t
    INNER JOIN dm_gsdm g ON g.dwid = t.dwid AND g.zt = 0
    INNER JOIN dm_dwdm dw ON dw.dwid = g.dwid
    LEFT JOIN dm_gsdm f ON f.lid = g.lid_f AND f.zt = 0
ORDER BY CASE WHEN g.dwid = @dwid THEN 0 ELSE 1 END, g.lid
GO

-- st_dm_qxgl_czy (OperatorAccess.GetCzyCzqx): the operator, the modules, roles and
-- operation-object permissions of its roles (as OperatorAccess.strSelectCzdxByJsidSql selects them)
CREATE PROCEDURE st_dm_qxgl_czy
    @czyid varchar(50)
AS
select * from dm_qxgl_czy where czyid = @czyid

select distinct glmk.* from bz_glmk glmk
    inner join dm_qxgl_js_glmk jsmk on glmk.mkid = jsmk.mkid
    inner join dm_qxgl_czyjs czyjs on jsmk.jsid = czyjs.jsid
    inner join dm_qxgl_js js on czyjs.jsid = js.jsid
where czyjs.czyid = @czyid and js.zt = 0

select js.* from dm_qxgl_js js
    inner join dm_qxgl_czyjs czyjs on js.jsid = czyjs.jsid
where czyjs.czyid = @czyid and js.zt = 0

SELECT js.czyid, bz_qxgl_dxlb.dxlbid, bz_qxgl_dxlb.dxlbdm,
    czdx.dxid, czdx.dxdm, czdx.dxmc, qx.xz, qx.xg, qx.sc, qx.cx, qx.dc, qx.dr, qx.sh, qx.bh, qx.blsh, qx.tj, qx.fx, qx.tb,
    qx.qt1, qx.qt2, qx.qt3, qx.qt4, qx.qt5, qx.zx, qx.syzt
FROM bz_qxgl_czdx czdx INNER JOIN bz_qxgl_dxlb ON czdx.dxlbid = bz_qxgl_dxlb.dxlbid
    INNER JOIN dm_qxgl_js_czdx_qx qx ON czdx.dxid = qx.dxid
    INNER JOIN dm_qxgl_js_czdx_lb ON bz_qxgl_dxlb.dxlbid = dm_qxgl_js_czdx_lb.dxlbid
    INNER JOIN dm_qxgl_czyjs js ON qx.jsid = js.jsid AND dm_qxgl_js_czdx_lb.jsid = js.jsid
WHERE js.czyid = @czyid and qx.zt = 0 and dm_qxgl_js_czdx_lb.zt = 0
GO

-- health alerts. The employee of a test record (tblTestData.EmployeeSn) is a tblDicEmployee row with its
-- dm_yg record (dm_yg.guid = EmployeeGuid, the tenant in dm_yg.yhid); the employee's unit is CompanyGuid, a unit of
-- tblDicCompany and of the hierarchy dm_gsdm (dwid). A manager is a person of dm_dw_rydm in unit dwid.

-- UserSettingsStore.NeedSendMsg: the employee's tenant and name, and the tenant's message switches, read from its
-- dm_xtsz settings pub_sendmsg_glwx / _gldx / _grwx / _grdx (on when the setting is in use, ty=0, with dqz '1') and
-- pub_sendmsg_grlr (grlr_all when its dqz is 'all', as GetYhsysconfigForOther reads it).
CREATE PROCEDURE st_dm_gr_msgdefine
    @employeesn varchar(50)
AS
select yg.yhid, em.EmployeeName as ygxm,
    glwx.sjid as glwx_sjid, glwx.dm as glwx_dm, glwx.mc as glwx_mc, cast(case when glwx.dqz = '1' then 1 else 0 end as bit) as glwx,
    gldx.sjid as gldx_sjid, gldx.dm as gldx_dm, gldx.mc as gldx_mc, cast(case when gldx.dqz = '1' then 1 else 0 end as bit) as gldx,
    grwx.sjid as grwx_sjid, grwx.dm as grwx_dm, grwx.mc as grwx_mc, cast(case when grwx.dqz = '1' then 1 else 0 end as bit) as grwx,
    grdx.sjid as grdx_sjid, grdx.dm as grdx_dm, grdx.mc as grdx_mc, cast(case when grdx.dqz = '1' then 1 else 0 end as bit) as grdx,
    grlr.sjid as grlr_sjid, grlr.dm as grlr_dm, grlr.mc as grlr_mc, cast(case when grlr.dqz = 'all' then 1 else 0 end as bit) as grlr_all
from tblDicEmployee em
    inner join dm_yg yg on yg.guid = em.EmployeeGuid and yg.zt = 0
    left join dm_xtsz glwx on glwx.yhid = yg.yhid and glwx.dm = 'pub_sendmsg_glwx' and glwx.ty = 0 and glwx.zt = 0
    left join dm_xtsz gldx on gldx.yhid = yg.yhid and gldx.dm = 'pub_sendmsg_gldx' and gldx.ty = 0 and gldx.zt = 0
    left join dm_xtsz grwx on grwx.yhid = yg.yhid and grwx.dm = 'pub_sendmsg_grwx' and grwx.ty = 0 and grwx.zt = 0
    left join dm_xtsz grdx on grdx.yhid = yg.yhid and grdx.dm = 'pub_sendmsg_grdx' and grdx.ty = 0 and grdx.zt = 0
    left join dm_xtsz grlr on grlr.yhid = yg.yhid and grlr.dm = 'pub_sendmsg_grlr' and grlr.ty = 0 and grlr.zt = 0
where em.EmployeeSn = @employeesn
GO

-- SjMsgSendDao.GetNeedsendmsgForgl: the managers to alert about employee @ygsn for message item @xxid: persons
-- subscribed to @xxid in dm_gr_xxdy (by WeChat or SMS) whose unit's lid covers the employee's unit (its lid starts
-- with theirs).
CREATE PROCEDURE st_gr_needsendmsg
    @ygsn varchar(50),
    @xxid varchar(50)
AS
select yg.ygid as yg_id, em.EmployeeSn as yg_sn, em.EmployeeName as yg_xm, em.EmployeeGuid as yg_guid,
    ygdw.lid as ygdw_lid, ygdw.lid_f as ygdw_lid_f, ygdw.zt as ygdw_zt, ygdw.dwid as ygdwid, gs.CompanyName as ygdwmc,
    gly.ryid as gly_ryid, xxdy.wx as glxx_wx, xxdy.dx as glxx_dx, gly.xm as gly_xm, gly.lxdh as gly_lxdh, gly.dm as gly_dm,
    gly.dwid as gly_dwid, glydw.lid as glydw_lid, glydw.lid_f as glydw_lid_f, yg.yhid
from tblDicEmployee em
    inner join dm_yg yg on yg.guid = em.EmployeeGuid and yg.zt = 0
    inner join dm_gsdm ygdw on ygdw.dwid = em.CompanyGuid and ygdw.zt = 0
    left join tblDicCompany gs on gs.CompanyGuid = em.CompanyGuid
    inner join dm_gr_xxdy xxdy on xxdy.xxid = @xxid and (xxdy.wx = 1 or xxdy.dx = 1)
    inner join dm_dw_rydm gly on gly.ryid = xxdy.ryid and gly.zt = 0
    inner join dm_gsdm glydw on glydw.dwid = gly.dwid and glydw.zt = 0
where em.EmployeeSn = @ygsn and ygdw.lid like glydw.lid + '%'
GO
