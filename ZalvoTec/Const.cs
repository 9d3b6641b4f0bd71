/*
 * Holds the shared literals the rest of the program reads. These are the font name, message and UI
 * event codes, module labels, device codes, result codes, business IDs, user-facing Chinese
 * messages, tab indexes, relative file paths and status flags. None of the classes contain logic;
 * every member is either a const or a public static field. Const values are compiled into each
 * place that reads them, while the static fields are ordinary writable fields read at run time, so
 * an assignment anywhere changes what every later reader sees. Almost every code is a string, so
 * any comparison with them is textual: "07" and "7" differ.
 */
namespace ZalvoTec
{
    /// <summary>
    /// 设置字体
    /// </summary>
    class FONT
    {
        /// <summary>
        /// A font family name written in Chinese; as a const it is compiled into every reader, so
        /// changing it needs those readers rebuilt.
        /// </summary>
        public const string FONT_STYLE = "苹方-港";
    }

    /// <summary>
    /// 消息代码
    /// </summary>
    class MSGEvent
    {
        /// <summary>
        /// Four-character codes; the two values differ, so either one can be told apart from the
        /// other by plain string equality.
        /// </summary>
        public const string MSG_SHOW = "0000";
        public const string MSG_HIDE = "9999";
    }

    /// <summary>
    /// Each code is eight characters: "F", a group digit, then six serial digits. Groups F0 through
    /// F4 follow the labels in the comments below. Every value in the class is distinct, and a new
    /// code should stay distinct so no two events share a string.
    /// </summary>
    class UIEvent
    {
        /// <summary>
        /// 发送 空闲窗口事件
        /// </summary>
        public const string EVENT_IDLE = "F0000000";

        /// <summary>
        /// 发送 展示黑色遮罩
        /// </summary>
        public const string EVENT_SHOW_ZHEZ = "F0000001";

        /// <summary>
        /// 发送 隐藏黑色遮罩
        /// </summary>
        public const string EVENT_HIDE_ZHEZ = "F0000002";

        /// <summary>
        /// Sits in the F0 group, between the mask codes F0000001/F0000002 and the F0000004/F0000005
        /// pair.
        /// </summary>
        public const string EVENT_SHOW_FORM = "F0000003";

        /// <summary>
        /// 发送 EVENT_SHOW_KPBT
        /// </summary>
        public const string EVENT_SHOW_KPBT = "F0000004";

        ///<summary>
        /// 发送 EVENT_HIDE_KPBT
        /// </summary>
        public const string EVENT_HIDE_KPBT = "F0000005";

        /// <summary>
        /// UI-检测税盘 列表
        /// </summary>
        public const string EVENT_LINK_DISK = "F1000001";
        /// <summary>
        /// Continues the F1 group serially from F1000001 with no gaps.
        /// </summary>
        public const string EVENT_READ_DISK = "F1000002";
        public const string EVENT_NULL_DISK = "F1000003";
        public const string EVENT_PULL_DISK = "F1000004";

        /// <summary>
        /// UI-销项发票采集
        /// </summary>
        public const string EVENT_SHOW_XZLJ = "F2000001";
        /// <summary>
        /// The F2 serials run without gaps up to F2000011. The fixed width means F2000010 follows
        /// F2000009 without reformatting earlier codes.
        /// </summary>
        public const string EVENT_SHOW_PTKL = "F2000002";
        public const string EVENT_SHOW_SPKL = "F2000003";
        public const string EVENT_SHOW_ZSKL = "F2000004";
        public const string EVENT_SHOW_RJSJ = "F2000005";
        public const string EVENT_SHOW_JDFF = "F2000006";
        public const string EVENT_SHOW_FPZS = "F2000007";
        public const string EVENT_STOP_KPRJ = "F2000008";   // 关闭开票软件
        public const string EVENT_STOP_CJ_KPRJ = "F2000009";   // 请先关闭开票软件，再进行采集
        public const string EVENT_POP_TIPS = "F2000010";   // 弹出提示信息
        public const string EVENT_UPLOAD_LXFP = "F2000011";   // 上传离线发票
        /// <summary>
        /// UI-销项发票采集
        /// </summary>
        public const string EVENT_SHOW_ZZCJ = "F3000001";
        /// <summary>
        /// F3000002 to F3000004 follow F3000001 within the same group.
        /// </summary>
        public const string EVENT_SHOW_CJCG = "F3000002";
        public const string EVENT_SHOW_CJSB = "F3000003";
        public const string EVENT_SHOW_KLCW = "F3000004";
        public const string EVENT_HAND_XXCJ = "F3000005";   // 销项采集启动

        /// <summary>
        /// UI-销项发票采集
        /// </summary>
        public const string EVENT_SHOW_XXCJJD = "F3000006";
        /// <summary>
        /// The F3 group holds codes for both the 销项 and 进项 flows, so the group digit alone does not
        /// tell which flow a code belongs to.
        /// </summary>
        public const string EVENT_HAND_JXCJ = "F3000007";   // 进项采集启动

        /// <summary>
        /// UI-真正发送采集
        /// </summary>
        public const string EVENT_SHOW_JX_ZZCJ = "F3000008";
        /// <summary>
        /// The JX codes take F3000009 through F3000011, after F3000008 above.
        /// </summary>
        public const string EVENT_SHOW_JX_CJCG = "F3000009";
        public const string EVENT_SHOW_JX_CJSB = "F3000010";
        public const string EVENT_SHOW_JXCJJD = "F3000011";

        /// <summary>
        /// UI-开票服务
        /// </summary>
        public const string EVENT_OPEN_KPFW = "F4000001";
        /// <summary>
        /// The F4 group has three codes, F4000001 to F4000003.
        /// </summary>
        public const string EVENT_STOP_KPFW = "F4000002";
        public const string EVENT_ING_KPFW = "F4000003";
    }

    /// <summary>
    /// 设置软件代码
    /// </summary>
    class MODULE
    {
        /// <summary>
        /// Module names are Chinese display strings: MainWorker.ShowMsg puts them before each
        /// module's message, so changing them changes what users see.
        /// </summary>
        public const string SPZT_MODULE = "税盘模块";
        /// <summary>
        /// Each label is a distinct Chinese string, so two modules never share a prefix.
        /// </summary>
        public const string FGKP_MODULE = "开票模块";
        public const string XXCJ_MODULE = "销项模块";
        public const string JXCJ_MODULE = "进项模块";
        public const string RJSJ_MODULE = "升级模块";
        public const string LOGR_MODELE = "日志模块";
    }

    /// <summary>
    /// Single-digit string codes "0", "1" and "2". They are a different set from the three-digit
    /// device-type codes in Constants, such as "007", so a value from one set is never equal to one
    /// from the other.
    /// </summary>
    class SKDEV
    {
        /// <summary>
        /// "0", not the integer 0; comparing it against an int needs an explicit conversion.
        /// </summary>
        public const string DV_JSP = "0";
        public const string DV_SKP = "1";
        public const string DV_UKEY = "2";
    }


    /// <summary>
    /// Has one success code, "S000000", and error codes "E870000" to "E870014" numbered
    /// consecutively. These are static rather than const, so they can be reassigned at run time.
    /// </summary>
    class FGCode
    {
        /// <summary>
        /// The leading "S" versus "E" separates success from error by the first character.
        /// </summary>
        public static string CODE_ZJJK_SUCSS = "S000000";

        public static string CODE_ZJJK_ERROR = "E870000";
        public static string CODE_SPLX_ERROR = "E870001";
        public static string CODE_KPRJ_ERROR = "E870002";
        public static string CODE_JQBH_ERROR = "E870003";
        public static string CODE_SPZC_ERROR = "E870004";
        public static string CODE_KPZJ_ERROR = "E870005";
        public static string CODE_SPBC_ERROR = "E870006";
        public static string CODE_51TC_ERROR = "E870007";
        public static string CODE_DZQZ_ERROR = "E870008";
        public static string CODE_FPJF_ERROR = "E870009";
        public static string CODE_DYJQ_ERROR = "E870010";
        public static string CODE_LXFP_ERROR = "E870011";
        public static string CODE_ZJLX_ERROR = "E870012";
        public static string CODE_RJBB_ERROR = "E870013";
        /// <summary>
        /// The highest error serial; a new code would take "E870015" to keep the numbering
        /// consecutive.
        /// </summary>
        public static string CODE_MQTT_ERROR = "E870014";
    }

    /// <summary>
    /// Business IDs run consecutively as strings from "0" to "25", then jump to "96" and "97".
    /// Being strings, they sort textually: "10" comes before "2".
    /// </summary>
    class FGEvent
    {
        public static string YW_ID_SPZC = "0";//-   税盘注册
        public static string YW_ID_SPXXCX = "1";//-   税盘信息查询
        public static string YW_ID_JKXXCX = "2";//-   接口信息查询
        public static string YW_ID_FPKJ = "3";//-   发票开具
        public static string YW_ID_FPQM = "4";//-   发票签名
        public static string YW_ID_LXFPCX = "5";//-   离线发票查询
        public static string YW_ID_LXFPSC = "6";//-   离线发票上传
        public static string YW_ID_FPSCJGCX = "7";//-   发票上传结果查询
        public static string YW_ID_FPCX = "8";//-   发票查询
        public static string YW_ID_HQDMHMCX = "9";// 获取发票代码号码查询
        public static string YW_ID_SJCB = "10";// 数据传榜接口
        public static string YW_ID_KBZF = "11";// 空白作废接口
        public static string YW_ID_FPZF = "12";// 发票作废接口
        public static string YW_ID_YBJSZ = "13";// 远程月报接口
        public static string YW_ID_FPDY = "14";// 发票打印接口
        public static string YW_ID_GPXXCX = "15";// 购票信息查询接口
        public static string YW_ID_SQDSC = "16";// 申请单上传请求
        public static string YW_ID_SQDXZ = "17";// 申请单下载请求
        public static string YW_ID_BSWJXZ = "18";// 报税文件下载请求
        public static string YW_ID_CPY_KXZKC = "19";//发票云-可下载库存
        public static string YW_ID_CPY_YXZKC = "20";//发票云-已下载库存
        public static string YW_ID_CPY_KCXZ = "21";//发票云-库存下载
        public static string YW_ID_CPY_KCTH = "22";//发票云-库存退回
        public static string YW_ID_CPY_SQBMCX = "23";//发票云-申请编码查询
        public static string YW_ID_FPLY_KXZCX = "24";//发票云-可下载库存-发票领用明细接口
        public static string YW_ID_FPLY_WLXZ = "25";//发票云-无量下载-发票领用明细接口
        /// <summary>
        /// Falls outside the 0 to 25 run, so a range check on parsed values from 0 to 25 would not
        /// include it.
        /// </summary>
        public static string YW_ID_MQTT = "96";
        public static string YW_ID_LXFPSFSC = "97";
    }

    /// <summary>
    /// User-facing Chinese texts. Those containing {0}, {1} or {2} are composite-format strings,
    /// meant to be filled by string.Format with as many arguments as the highest index plus one.
    /// </summary>
    class FGMESSAGE
    {
        public static string FG_MSG_FGKP_NO_AUTH = "未开通销项开票服务，请联系所属服务商运维人员注册开通"; //关闭所有 提示 没有权限 联系 运维人员
        public static string FG_MSG_FGKP_NO_DEVI = "请插入税盘，点击【启动】按钮";  // 提示链接设备
        public static string FG_MSG_FGKP_STOP = "开票服务已停止，若要继续使用销项开票功能，请点击【启动】按钮重启开票服务"; // 关闭所有+提示
        public static string FG_MSG_FGKP_NO_ZSKL = "未检测到证书口令，请设置证书口令，否则将无法启动开票服务"; // 关闭所有+提示 存在口令
        /// <summary>
        /// Takes two arguments. string.Format(FG_MSG_FGKP_NO_SPKL, "A", "B") yields
        /// "未检测到A，请设置B，否则将无法启动开票服务".
        /// </summary>
        public static string FG_MSG_FGKP_NO_SPKL = "未检测到{0}，请设置{1}，否则将无法启动开票服务";    // 关闭所有+提示 存在口令
        public static string FG_MSG_FGKP_START_FAIL = "开票服务启动失败，请尝试重启。仍无法解决，请联系客服"; // 关闭所有+提示 服务启动失败
        public static string FG_MSG_FGKP_51FW_STOP = "未检测到51助手启动";
        public static string FG_MSG_KPRJ_RUNNING = "本软件与开票软件不能同时打开，点击【确定】关闭开票软件";  // 关闭开票软件
        public static string FG_MSG_FPCJ_NO_DEVI = "采集进项发票数据，请先连接税盘";  // 提示链接设备
        public static string FG_MSG_FPCJ_NO_ZSKL = "未检测到证书口令，请设置证书口令，否则将无法获取进项数据"; // 口令设置
        /// <summary>
        /// Same two-placeholder shape as FG_MSG_FGKP_NO_SPKL, differing only in the ending about 销项
        /// data.
        /// </summary>
        public static string FG_MSG_FPCJ_NO_SPKL = "未检测到{0}，请设置{1}，否则将无法采集销项数据";    // 口令设置
        public static string FG_MSG_FPCJ_NO_QYSH = "未读取到税号，无法采集销项数据";
        public static string FG_MSG_FPCJ_NO_KPLJ = "未检测到开票软件路径，请设置开票软件路径，否则将无法获取销项数据"; // 提示路径设置
        public static string FG_MSG_ZSKL_NULL = "证书口令不能为空";
        /// <summary>
        /// Takes one argument, the remaining retry count. string.Format(FG_MSG_ZSKL_FAIL, 3) gives
        /// "证书口令错误，重试机会剩余3次，请录入正确的证书口令".
        /// </summary>
        public static string FG_MSG_ZSKL_FAIL = "证书口令错误，重试机会剩余{0}次，请录入正确的证书口令";
        public static string FG_MSG_ZSKL_LOCK = "证书口令错误，税盘已锁，请联系税局解锁";
        /// <summary>
        /// Takes one argument naming the password kind, e.g. string.Format(FG_MSG_SPKL_NULL, "A")
        /// gives "A不能为空".
        /// </summary>
        public static string FG_MSG_SPKL_NULL = "{0}不能为空";
        /// <summary>
        /// Takes three arguments: the password name, the retry count and the name again. Supplying
        /// fewer than three makes string.Format throw FormatException.
        /// </summary>
        public static string FG_MSG_SPKL_FAIL = "{0}错误，重试机会剩余{1}次，请录入正确的{2}";
        /// <summary>
        /// One placeholder for the password name, placed at the start of the text.
        /// </summary>
        public static string FG_MSG_SPKL_LOCK = "{0}错误，税盘已锁，请联系税局解锁";
        public static string FG_MSG_PTKL_NULL = "平台口令不能为空";
        public static string FG_MSG_PTKL_FAIL = "未检测到增值税综合服务平台口令或者错误，请设置平台口令";
        public static string FG_MSG_KPLJ_NULL = "请选择开票软件路径后继续操作";
        public static string FG_MSG_FPCJ_COLLECTING = "销项发票正在采集";
        public static string FG_MSG_FPCJ_FAIL = "销项发票采集失败";
        public static string FG_MSG_FPCJ_SUCCESS = "销项发票采集成功";
        public static string FG_MSG_XXCJ_NO_DEVI = "采集销项发票数据，请先连接税盘";
        /// <summary>
        /// Two placeholders filled in order, with the full-width comma between them kept as literal
        /// text.
        /// </summary>
        public static string FG_MSG_FGKP_INSTALL51 = "{0}，{1}正在为您下载并自动安装51助手，请耐心等待...";
        public static string FG_MSG_FGKP_INSTALL51_FAIL = "【51助手】下载失败，请点击【启动】按钮重新安装，或者检查网络是否正常";
        public static string FG_MSG_FGKP_INSTALL51_SUCESS = "【51助手】安装成功，请点击【启动】按钮开启开票服务";
        public static string FG_MSG_FGKP_INSTALL51_EXCEPTION = "请检查本地是否正确安装【51助手】或点击【启动】按钮重试";
        public static string FG_MSG_FGKP_51_LOWER_VERSION = "检测到当前51助手版本过低，需要安装1.3.8以上版本";
        public static string FG_MSG_FGKP_51_NOT_INSTALL = "当前使用的税控设备是金税盘，需要安装51助手";
        public static string FG_MSG_FGKP_JD_REGISTER = "您是否确认激活大象慧云电子发票-万家开票服务,并从今天开始计算套餐有效起始日期？";
        public static string FG_MSG_FGKP_JD_START = "方格开票终止启动";
        /// <summary>
        /// One placeholder at the end for the failure reason, e.g. string.Format(FG_MSG_SPZC_FAIL,
        /// "X") ends with "失败原因:X".
        /// </summary>
        public static string FG_MSG_SPZC_FAIL = "税盘注册失败，请尝试重启软件解决或联系运维人员处理，失败原因:{0}"; // 软件重启 or 联系运维人员
        public static string FG_MSG_SPZC_51_FAIL1 = "该税号已有审核成功的51云订单";
        public static string FG_MSG_SPZC_51_FAIL2 = "终端号超过限制"; //联系运维人员解决
        public static string FG_MSG_SPZC_51_NEW_FAIL1 = "税盘注册失败，请联系所属服务商运维人员完成注册文件的导入处理";  //联系运维人员解决 老51税控
        public static string FG_MSG_SPZC_51_NEW_FAIL2 = "税盘注册失败，请联系所属服务商运维人员申请增加税盘数量";
        /// <summary>
        /// One placeholder for the failure reason, used the same way as FG_MSG_SPZC_FAIL.
        /// </summary>
        public static string FG_MSG_KPFW_START_FAIL = "开票服务启动失败，失败原因:{0}"; // 失败原因
        public static string FG_MSG_KPFW_STOP = "开票服务已停止，若要继续使用销项开票功能，请点击【启动】按钮重启开票服务"; // 停止提示
        /// <summary>
        /// Same text as FG_MSG_FGKP_OPEN_SUCCESS below, so the two cannot be told apart by content.
        /// </summary>
        public static string FG_MSG_KPFW_START_SUCCESS = "开票服务启动成功";
        public static string FG_MSG_KPFW_STARTING = "开票服务正在启动，请稍等";
        public static string FG_MSG_FIND_WSCFP = "检测税盘存在未上传局端的离线发票，是否现在上传局端";
        public static string FG_MSG_MQTT = "客户端与服务丢失连接";
        public static string FG_MSG_FPCJ_FAIL_SPKL = "";
        public static string FG_MSG_NULL = "";

        // 产品级别
        /// <summary>
        /// 税盘状态 文本信息 未连接
        /// </summary>
        public static string FG_MSG_SPZT_NOT_CONNECT = "税控设备未连接";
        /// <summary>
        /// 税盘状态 文本信息 已断开
        /// </summary>
        public static string FG_MSG_SPZT_DIS_CONNECT = "税控设备已断开";
        /// <summary>
        /// 税盘状态 文本信息 已连接
        /// </summary>
        public static string FG_MSG_SPZT_HAD_CONNECT = "税控设备已连接";
        /// <summary>
        /// 税盘状态 文本信息 检测到多设备
        /// </summary>
        public static string FG_MSG_SPZT_FIND_DEVICES = "不支持连接多个税控设备";
        /// <summary>
        /// 请输入，弹框提示
        /// </summary>
        public static string FG_MSG_SPKL_INPUT = "请输入正确的税盘密码";
        /// <summary>
        /// 密码错误，弹框提示
        /// </summary>
        public static string FG_MSG_SPKL_ERROR = "税盘密码错误，剩余重试x次";

        /// <summary>
        /// 检测 支持口令，弹框提示
        /// </summary>
        public static string FG_MSG_SPKL_CHECK_ERROR = "税盘密码校验失败，方格启动失败，请尝试重新点击【启动】按钮，或者到托盘【设置】设置口令";

        /// <summary>
        /// 取消 设置证书口令，弹框提示
        /// </summary>
        public static string FG_MSG_ZSKL_CANCEL = "未设置证书口令，启动失败，请尝试重新点击【启动】按钮，或者到托盘【设置】设置口令";

        /// <summary>
        /// 检测 设置证书口令，弹框提示
        /// </summary>
        public static string FG_MSG_ZSKL_CHECK_ERROR = "证书口令校验失败，启动失败，请尝试重新点击【启动】按钮，或者到托盘【设置】设置口令";
        /// <summary>
        /// 采集销项 税盘信息不存在
        /// </summary>
        public static string FG_MSG_XXCJ_CAN_NOT_COLLECT = "读取不到税盘信息，无法采集销项发票数据";
        /// <summary>
        /// 采集销项 开票软件是UKEY,但UKEY路径未设置
        /// </summary>
        public static string FG_MSG_XXCJ_SET_KPRJ_PATH = "请设置UKEY开票软件安装路径";
        /// <summary>
        /// 采集销项 开票软件是3231，开票软件已经打开
        /// </summary>
        public static string FG_MSG_XXCJ_FIND_KPRJ = "请先关闭开票软件进程，再采集销项发票";

        /// <summary>
        /// 本步骤由，设备连接状态错误 提示 连接
        /// </summary>
        public static string FG_MSG_JXCJ_CAN_NOT_COLLECT = "无法生成进项TOKEN，请连接税盘";
        /// <summary>
        /// 进项TOKEN 上传成功
        /// </summary>
        public static string FG_MSG_JXCJ_SUCCESS = "进项TOKEN上传成功";
        /// <summary>
        /// 平台口令 为空或错误
        /// </summary>
        public static string FG_MSG_JXCJ_PTKL_ERROR = "综合服务平台口令为空或者错误，请设置平台口令";
        /// <summary>
        /// 进项TOKEN 上传失败
        /// </summary>
        public static string FG_MSG_JXCJ_FAILED = "进项TOKEN上传失败";
        /// <summary>
        /// 开票服务 无法启动
        /// </summary>
        public static string FG_MSG_FGKP_NOT_START = "无法启动开票服务，请连接税盘";
        /// <summary>
        /// 开票服务 成功
        /// </summary>
        public static string FG_MSG_FGKP_OPEN_SUCCESS = "开票服务启动成功";
        /// <summary>
        /// 开票服务 失败
        /// </summary>
        public static string FG_MSG_FGKP_OPEN_FAILED = "开票服务启动失败";
        /// <summary>
        /// 开票权限 失败
        /// </summary>
        public static string FG_MSG_FGKP_CHECK_AUTH = "检测开票权限失败";
        /// <summary>
        /// 升级 检测到新版
        /// </summary>
        public static string FG_MSG_RJSJ_CHECK = "检测到新的升级包";
        /// <summary>
        /// 升级 本地保存 成功
        /// </summary>
        public static string FG_MSG_RJSJ_DOWNLOAD_SUCCESS = "升级包下载到本地成功";
        /// <summary>
        /// 升级 下载 失败
        /// </summary>
        public static string FG_MSG_RJSJ_DOWNLOAD_FAILED = "升级包下载到本地失败";
        /// <summary>
        /// 方格日志 连接失败
        /// </summary>
        public static string FG_MSG_SCRZ_CHECK_ERROR = "方格日志上传时，检测不到税盘信息";
        /// <summary>
        /// 方格日志 正在上传
        /// </summary>
        public static string FG_MSG_SCRZ_UPLOADING = "方格日志正在上传";
        /// <summary>
        /// 方格日志 上传成功
        /// </summary>
        public static string FG_MSG_SCRZ_UPLOAD_SUCCESS = "方格日志上传成功";
        /// <summary>
        /// 方格日志 上传失败
        /// </summary>
        public static string FG_MSG_SCRZ_UPLOAD_FAILED = "方格日志上传失败";
    }

    /// <summary>
    /// 一些常量定义.
    /// </summary>
    class Constants
    {
        /// <summary>
        /// 详情页面用到的Tab页Index.
        /// </summary>
        public const int XT_FUNC = 0;
        /// <summary>
        /// Tab indexes run consecutively from 0 to 7. Inserting a tab in the middle means
        /// renumbering every value after it.
        /// </summary>
        public const int ZC_FUNC = 1;
        public const int YX_FUNC = 2;
        public const int TK_FUNC = 3;
        public const int FP_FUNC = 4;
        public const int JDC_FUNC = 5;
        public const int YC_FUNC = 6;
        public const int FW_FUNC = 7;

        /// <summary>
        /// These DLL paths are relative and start with "..", so Windows file APIs resolve them
        /// against the process's current working directory, not the executable's location.
        /// </summary>
        public const string FG_ORDER_DLL = "..\\core\\\\fg\\fgOrderPro.dll";
        public const string LIB_BUS_DLL = "..\\core\\sxb\\invoice\\LibBus.dll";
        public const string INVOICE_DLL = "..\\Invoice.dll";
        public const string JX_SDK_DLL = "..\\core\\sxb\\token\\JX_SDK.dll";
        public const string READ_AREA_DLL = "..\\ReadAreaCode.dll";
        public const string READ_CERT_DLL = "..\\getCert.dll";

        /// <summary>
        /// Both flags hold "1", so a test against either constant matches the same value.
        /// </summary>
        public const string CONTAINS_XX = "1";
        public const string CONTAINS_JX = "1";

        // 传递参数
        public static string heart_qd = "01";
        /// <summary>
        /// Two-digit string codes for the heart_ parameters; the leading zero is part of the value.
        /// </summary>
        public static string heart_ds = "02";
        public static string heart_cp = "04";
        public static string heart_bp = "05";
        public static string heart_tc = "05";


        // Token 传参数
        public static string token_qd = "01";
        /// <summary>
        /// The token codes use "03" for _cp while heart_cp uses "04", so the two sets cannot be
        /// swapped even where names line up.
        /// </summary>
        public static string token_cp = "03";
        public static string token_ds = "02";
        /// <summary>
        /// Bare file names that get joined to a folder. CONFIG_FLODER ends with "/", so
        /// CONFIG_FLODER + FG_CONFIG_FILE gives "../config/config.xml".
        /// </summary>
        public static string FG_CONFIG_FILE = "config.xml";
        public static string SXB_CONFIG_FILE = "config";
        public static string GYS_FILE = "gys";
        public static string GYS_CONFIG_FILE = "gysInfo.xml";
        public static string GYS_CONFIG_FILE_BAK = "backup";
        public static string CONFIG_FLODER = "../config/";
        /// <summary>
        /// Uses "\\" where CONFIG_FLODER uses "/"; Windows path handling accepts either separator.
        /// </summary>
        public static string VERSION_FILE = "..\\version";


        //文件下载
        public static string TOKEN_AERA_REMOTE = "/upload/update/Jxsdk/";
        /// <summary>
        /// TOKEN_AERA_REMOTE begins and ends with "/", so TOKEN_AERA_REMOTE + TOKEN_AERA gives
        /// "/upload/update/Jxsdk/Area.xml".
        /// </summary>
        public static string TOKEN_AERA = "Area.xml";

        //设备类型
        public static string PYK_COM = "007";//盘宇卡
        /// <summary>
        /// Three-digit zero-padded strings; parsing them to int would turn "015" into 15 and lose
        /// the padding.
        /// </summary>
        public static string Y51_COM = "015";//51(盘宇卡)oem
        public static string SKP_COM = "006";//杭信税控盘
        public static string UKEY_COM = "011";//飞天UKEY

        //开票同步状态
        public static int COLLECT_COMPLETE = 1;
        /// <summary>
        /// Integer status values 1 and 2, the only numeric statuses in this class besides the tab
        /// indexes.
        /// </summary>
        public static int COLLECT_INCREASE = 2;

        //工作状态
        public static string INIT_WORKER = "0";
        /// <summary>
        /// Worker-state flags as strings "0" and "1"; static, so they can be reassigned like the
        /// other fields.
        /// </summary>
        public static string FIRE_WORKER = "1";
    }
}
