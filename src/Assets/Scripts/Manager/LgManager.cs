/*
 * Supplies the player-facing strings: two id-keyed tables, one for general text and one for event
 * descriptions, read through GetLgById and GetEventDes, which return an empty string for ids that
 * are absent, and the ids have gaps. Many entries are format patterns whose {n} values the caller
 * supplies. The rest of the class formats numbers and money, maps enum values to fixed names
 * through switches, and builds names and comments from index-addressed pools, picking random
 * indexes with UnityEngine.Random. Index lookups pass through Wrap, so any int maps to a valid
 * position.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 游戏文本
/// </summary>
public static class LgManager
{
    // 文本表：id -> 文本，{n} 为调用处 string.Format 的参数
    static readonly Dictionary<int, string> lgTexts = new Dictionary<int, string>
    {
        { 0, "工作室名称" },
        { 1, "请输入工作室的名字" },
        { 2, "确定" },
        { 3, "取消" },
        { 4, "工作室" },
        { 5, "第{0}年{1}月{2}日（第{3}天）" },
        { 17, "资金" },
        { 18, "声望" },
        { 19, "速度 x{0}" },
        { 24, "{0}：{1}" },
        { 25, "暂停" },
        { 26, "运行" },
        { 27, "招聘方式" },
        { 28, "招聘职位" },
        { 29, "薪资范围" },
        { 30, "剩余时间" },
        { 32, "应聘人数" },
        { 34, "自认倒霉" },
        { 42, "剩余{0}天" },
        { 46, "资金不足" },
        { 47, "{0}已开始，请耐心等待应聘者。" },
        { 48, "招聘时长：{0}天\n招聘费用：{1}" },
        { 49, "招聘时长：{0}天\n猎头费：录用员工月薪的{1}%" },
        { 50, "请填写薪资范围" },
        { 52, "学历要求" },
        { 53, "{0}及以上" },
        { 54, "确定要取消这次{0}招聘吗？" },
        { 55, "通知" },
        { 56, "{0}天" },
        { 57, "姓名" },
        { 59, "能力" },
        { 60, "学历" },
        { 61, "年龄" },
        { 62, "性别" },
        { 63, "简历有效期" },
        { 64, "提示" },
        { 65, "确定录用{0}为{1}吗？\n需支付猎头费：{2}" },
        { 66, "确定录用{0}为{1}吗？" },
        { 67, "录用" },
        { 68, "拒绝" },
        { 69, "再想想" },
        { 70, "简历已过期" },
        { 71, "这份简历已经过期，应聘者已另谋高就。" },
        { 72, "{0}已入职" },
        { 73, "新{0}「{1}」加入了工作室" },
        { 74, "月薪" },
        { 75, "工龄" },
        { 76, "所在项目" },
        { 78, "{0}个月" },
        { 79, "{0}年" },
        { 81, "人事管理" },
        { 82, "确定要开除{0}吗？\n需支付补偿金：{1}" },
        { 83, "支付补偿并开除" },
        { 84, "直接开除" },
        { 85, "{0}已被开除" },
        { 86, "{0}已被开除，未支付补偿金，声望-{1}" },
        { 87, "给{0}加薪{1}%\n月薪：{2} → {3}" },
        { 88, "加薪" },
        { 89, "加薪成功" },
        { 90, "{0}加薪{1}%，月薪{2} → {3}。{4}" },
        { 91, "确定将{0}「{1}」移出{2}吗？" },
        { 92, "{0}「{1}」已移出{2}" },
        { 94, "职位" },
        { 95, "项目" },
        { 96, "类型" },
        { 97, "美术进度" },
        { 98, "程序进度" },
        { 99, "美术人员" },
        { 100, "程序人员" },
        { 101, "状态" },
        { 102, "开发中" },
        { 103, "已上架" },
        { 104, "请输入项目名称" },
        { 106, "新项目{0}立项了！" },
        { 107, "确定要删除项目{0}吗？删除后无法恢复。" },
        { 108, "项目{0}已删除" },
        { 109, "美术投入" },
        { 110, "程序投入" },
        { 111, "广告比重" },
        { 112, "立项时间" },
        { 113, "上架时间" },
        { 114, "开发用时" },
        { 115, "第{0}年{1}月{2}日" },
        { 116, "总收入" },
        { 117, "评分" },
        { 118, "修改项目名" },
        { 120, "观看一段广告即可完成改名，确定吗？" },
        { 121, "未上架" },
        { 122, "暂无评分" },
        { 124, "保存游戏" },
        { 125, "读取游戏" },
        { 126, "确定要读取自动存档吗？" },
        { 128, "游戏时间" },
        { 130, "确定要读取存档{0}吗？未保存的进度将会丢失。" },
        { 131, "存档{0}已有记录，确定要覆盖吗？" },
        { 133, "确定要删除自动存档吗？" },
        { 134, "确定要删除存档{0}吗？" },
        { 135, "观看一段广告即可解锁一个新的存档位，确定吗？" },
        { 136, "读取" },
        { 137, "覆盖" },
        { 138, "返回主菜单" },
        { 139, "退出游戏" },
        { 140, "感谢游玩！遇到问题或有好的建议，欢迎反馈给我们。" },
        { 141, "确定吗？" },
        { 142, "项目中的{0}" },
        { 143, "添加成员" },
        { 144, "移出{0}" },
        { 146, "{0}「{1}」加入了{2}" },
        { 147, "成就" },
        { 148, "已完成" },
        { 149, "条件" },
        { 150, "进度" },
        { 152, "难度" },
        { 153, "上架游戏" },
        { 154, "确定要上架{0}吗？上架后将不能继续开发。" },
        { 155, "{0}正式上架！" },
        { 157, "人评价" },
        { 159, "月度结算" },
        { 160, "租金" },
        { 162, "项目维护费" },
        { 163, "员工工资" },
        { 164, "本月支出合计：{0}" },
        { 165, "项目收入" },
        { 166, "请确认支付本月费用。" },
        { 167, "支付" },
        { 168, "查看明细" },
        { 169, "本月收支：{0}" },
        { 172, "员工人数" },
        { 174, "美术 + 程序" },
        { 181, "员工工资合计" },
        { 182, "工位数" },
        { 184, "项目总收入" },
        { 185, "项目总支出" },
        { 186, "薪资" },
        { 187, "项目" },
        { 190, "生日" },
        { 191, "{0}月{1}日" },
        { 192, "新增了{0}个工位" },
        { 193, "购买{0}个工位\n工位：{1} → {2}\n费用：{3}" },
        { 194, "工位" },
        { 195, "月租金" },
        { 196, "工位不足，请先购买工位" },
        { 197, "员工生日" },
        { 198, "今天有{0}名员工过生日，给每人发个{1}的红包吗？" },
        { 199, "查看寿星" },
        { 200, "生日快乐" },
        { 201, "不理会" },
        { 202, "发红包" },
        { 204, "招聘数量" },
        { 205, "看广告双倍领取" },
        { 206, "直接领取" },
        { 207, "卡卡的生日" },
        { 208, "生日红包：{0}" },
        { 209, "收到卡卡的生日红包{0}" },
        { 210, "发放" },
        { 211, "拒绝" },
        { 212, "年底了，员工们都在期待年终奖。\n发放{0}个月工资作为年终奖，共需{1}。" },
        { 213, "年终奖发下去了，员工们干劲十足！" },
        { 214, "没有年终奖，员工们有些失落……" },
        { 215, "预约奖励" },
        { 216, "获得预约奖励{0}" },
        { 217, "查看名单" },
        { 218, "不发放" },
        { 219, "发放退休金" },
        { 220, "退休员工" },
        { 221, "{0}名员工已到{3}岁，即将光荣退休。\n发放{1}年工资作为退休金，共需{2}。" },
        { 222, "退休风波" },
        { 223, "光荣退休" },
        { 224, "老员工没有拿到退休金，工作室口碑受损，声望-{0}" },
        { 225, "老员工带着退休金光荣退休，工作室口碑大涨，声望+{0}" },
        { 226, "离职员工" },
        { 227, "观看广告" },
        { 228, "广告播放完毕，获得推广费{0}" },
        { 229, "当前进度" },
        { 230, "资金" },
        { 231, "目标已达成" },
        { 232, "目标" },
        { 233, "工作室资金达到20亿" },
        { 234, "恭喜！工作室完成了目标：{0}，声望+100！" },
        { 235, "还未完成目标：{0}，继续努力吧！" },
        { 236, "工作室声望变化：{0}" },
        { 237, "工作室声望提升了！" },
        { 238, "{0}的{1}长期加班，累倒住院了，工作室需支付赔偿金{2}。" },
        { 239, "工作室更名为{0}" },
        { 240, "第{0}年{1}月{2}日" },
        { 241, "{0}成立了！" },
        { 242, "有业内人士称掌握了下一个爆款游戏类型的消息，只要{0}就告诉你，也可以看一段广告换取情报。" },
        { 243, "不感兴趣" },
        { 244, "{0}" },
        { 245, "看广告打听" },
        { 246, "据可靠消息，{0}类游戏即将迎来热潮！" },
        { 247, "消息不可靠，这次什么也没打听到。" },
        { 248, "玩家评价：" },
        { 249, "请输入新的项目名称" },
        { 250, "游戏" },
        { 251, "项目{0}更名为{1}" },
        { 252, "今日收入" },
        { 253, "今日下载" },
        { 254, "累计收入" },
        { 255, "总下载量" },
        { 256, "{0}类游戏的热潮已经退去。" },
        { 257, "{0}开发完成，可以上架了。" },
        { 258, "{0}开发完成！" },
        { 259, "欢迎来到游戏工作室！你将白手起家，创办一家属于自己的游戏工作室。" },
        { 260, "在「招聘」中发布招聘信息，录用美术和程序员工。员工越多、能力越强，开发就越快。" },
        { 261, "点击「新项目」立项，为项目安排美术和程序人员，开发完成后即可上架赚钱。" },
        { 262, "每月月底要支付租金、工资和项目维护费，资金不足就会破产。祝你成为游戏大亨！" },
        { 263, "新手指引" },
        { 264, "知道了" },
        { 265, "观看一段约{4}秒的广告，即可获得赞助商的赞助：当前资金的1/{0}~1/{1}（{2}~{3}）。" },
        { 266, "赞助商" },
        { 267, "获得赞助{0}，声望+{1}" },
        { 268, "正版检测" },
        { 269, "检测到游戏数据异常，你可能正在使用非正版游戏。请加入官方QQ群{0}获取正版。" },
        { 270, "前往正版" },
        { 271, "破产" },
        { 272, "{0}于第{1}年{2}月{3}日宣告破产。\n创业维艰，要不要从头再来？" },
        { 273, "宣告破产" },
        { 274, "再坚持一下" },
        { 279, "自动存档不能手动覆盖" },
        { 280, "新冠疫情爆发了，请员工们做好防护。" },
        { 281, "疫情持续蔓延，多地开始封控。" },
        { 282, "疫情严重，工作室全员居家隔离，开发暂停。" },
        { 283, "隔离期间，员工们在家也惦记着工作室的项目。" },
        { 284, "社会各界纷纷为抗疫捐款，工作室要捐出{0}吗？" },
        { 285, "疫情好转，员工们回到了工作室，开发恢复了。" },
        { 286, "捐款" },
        { 287, "热门游戏" },
        { 288, "招聘数量已达上限" },
        { 289, "项目数量已达上限" },
        { 290, "确定将{0}名员工加入{1}吗？（最多{2}名）" },
        { 291, "{0}名员工加入了项目" },
        { 292, "观看一段广告，{0}的开发效率将提升{1}%，确定吗？" },
        { 293, "效率提升中" },
    };

    // 事件文本表
    static readonly Dictionary<int, string> eventTexts = new Dictionary<int, string>
    {
        { 0, "服务器托管商上门收取托管费{0}。" },
        { 4, "{0}名员工递交了辞呈，离开了工作室。" },
        { 6, "一家广告商找上门来，想在工作室的游戏里投放广告，看一段广告就能拿到推广费：" },
        { 7, "某手游平台希望和工作室合作推广，观看一段广告即可获得合作费：" },
        { 8, "一家饮料公司想赞助工作室，只要看一段他们的广告：" },
        { 9, "隔壁的游戏公司愿意花钱请你帮他们的新游戏打广告：" },
        { 10, "一位土豪玩家想请你看看他投资的新游戏广告，并承诺给一笔辛苦费：" },
        { 11, "某直播平台邀请工作室观看推广视频，事后奖励一笔推广费：" },
        { 12, "一家电商平台正在做大促，观看广告即可领取推广红包：" },
        { 48, "一位落魄的独立游戏开发者上门求助，希望得到{0}的资助。" },
        { 49, "那位独立游戏开发者又来了，这次希望得到{0}的资助。" },
        { 50, "你拒绝了他。谁知他竟是传说中的霉运之神，工作室从此厄运缠身……" },
        { 51, "你拒绝了他。他临走时顺手牵羊，工作室损失了{0}。" },
        { 52, "你拒绝了他。他说感谢你之前的帮助，如今他的游戏大卖，特地送上{0}作为回报！" },
        { 58, "工作室新游戏的预约人数突破了{0}！平台送来预约奖励{1}。" },
    };

    /// <summary>
    /// A person's name is a surname index plus a given-name index, so reordering any of these
    /// 30-entry pools changes the name a given pair of indexes produces.
    /// </summary>
    static readonly string[] surnames =
    {
        "王", "李", "张", "刘", "陈", "杨", "黄", "赵", "吴", "周",
        "徐", "孙", "马", "朱", "胡", "郭", "何", "高", "林", "罗",
        "郑", "梁", "谢", "宋", "唐", "许", "韩", "冯", "邓", "曹",
    };

    static readonly string[] maleNames =
    {
        "伟", "强", "磊", "洋", "勇", "杰", "涛", "超", "明", "刚",
        "辉", "鹏", "飞", "斌", "宇", "浩", "凯", "健", "俊杰", "子轩",
        "浩然", "宇航", "明轩", "志强", "建华", "文博", "天佑", "一鸣", "晨阳", "思远",
    };

    /// <summary>
    /// Same length as the male list, so an index drawn for one list is also in range for the other.
    /// </summary>
    static readonly string[] femaleNames =
    {
        "芳", "娜", "敏", "静", "丽", "艳", "娟", "婷", "雪", "琳",
        "晶", "颖", "倩", "悦", "璐", "薇", "佳怡", "欣怡", "梓涵", "诗涵",
        "雨桐", "子涵", "思琪", "梦瑶", "可馨", "晓彤", "秀英", "雅琴", "慧敏", "语嫣",
    };

    /// <summary>
    /// RandomStudioName picks one of these 15; RandomProjectName picks from the 20 below.
    /// </summary>
    static readonly string[] studioNames =
    {
        "星火", "像素", "青柠", "极光", "咸鱼", "猫头鹰", "熊猫", "彩虹桥",
        "深蓝", "小蜜蜂", "萤火虫", "白日梦", "追光", "风车", "橘子",
    };

    static readonly string[] projectNames =
    {
        "像素大冒险", "地牢与勇者", "星际矿工", "消消乐园", "萌宠物语",
        "赛博飞车", "三国无双传", "指尖足球", "喵星人大作战", "天空之城",
        "魔法学院", "深海探险", "僵尸快跑", "方块世界", "卡牌王者",
        "农场物语", "江湖侠客行", "时空旅人", "疯狂出租车", "数独大师",
    };

    // 玩家评价，按星级 1~5
    static readonly string[][] scoreTexts =
    {
        new string[] { "完全玩不下去，已卸载。", "广告比游戏内容还多！", "闪退三次了，差评。" },
        new string[] { "玩法太单调，玩一会就腻了。", "画面还行，就是操作太难受。", "氪金太严重了。" },
        new string[] { "中规中矩，打发时间还可以。", "有点意思，期待后续更新。", "还行吧，没有特别惊艳的地方。" },
        new string[] { "挺好玩的，推荐给朋友了！", "画风很喜欢，玩法也不错。", "除了广告有点多，其他都很棒。" },
        new string[] { "神作！熬夜玩到天亮！", "今年玩过最好玩的游戏！", "制作组用心了，五星好评！", "强烈推荐，已经安利给全宿舍。" },
    };

    /// <summary>
    /// GetAddWagesLg picks one of these three uniformly.
    /// </summary>
    static readonly string[] addWagesTexts =
    {
        "谢谢老板！我一定更加努力工作！",
        "老板英明！这个项目包在我身上！",
        "太感动了，今晚加班我自愿的！",
    };

    /// <summary>
    /// Indexed by XueLiType value, so the entry order must follow the enum.
    /// </summary>
    static readonly string[] xueLiNames = { "高中", "大专", "本科", "硕士", "博士" };

    /// <summary>
    /// Index 0 is the first weekday; GetWeekName shifts its 1-based day down by one.
    /// </summary>
    static readonly string[] weekNames = { "周一", "周二", "周三", "周四", "周五", "周六", "周日" };

    /// <summary>
    /// Shown by GetProjectName and GetProjectName2 when there is no project.
    /// </summary>
    const string noneStr = "无";

    public static string GetLgById(int id)
    {
        string str;
        // A missing id yields an empty string rather than an exception, so a caller formatting
        // with it gets empty text.
        return lgTexts.TryGetValue(id, out str) ? str : string.Empty;
    }

    public static string GetEventDes(int id)
    {
        // Same fallback for event descriptions: an absent id gives empty text.
        string str;
        return eventTexts.TryGetValue(id, out str) ? str : string.Empty;
    }

    #region 数字与金钱
    public static string GetNumStr(long num)
    {
        // N0 with the invariant culture always puts commas between thousands and no decimals:
        // 1234567 gives "1,234,567".
        return num.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string GetMoneyStr(long money)
    {
        // Negatives put the sign before the currency mark: -1500 gives "-¥1,500".
        if (money < 0)
        {
            return "-¥" + GetNumStr(-money);
        }
        return "¥" + GetNumStr(money);
    }

    // 金钱 x 倍数（看广告翻倍）
    public static string GetMoneyStr(long money, int multiple)
    {
        // A multiple of 1 or less prints the plain amount; 500 with 2 gives "¥500 x2".
        if (multiple <= 1)
        {
            return GetMoneyStr(money);
        }
        return string.Format("{0} x{1}", GetMoneyStr(money), multiple);
    }

    // 简写：万 / 亿（舍去两位小数以后）
    public static string GetMoneySt3(long money)
    {
        // Works on the absolute value and prefixes the sign, so -56789 gives "-¥5.67万".
        long abs = money < 0 ? -money : money;
        string sign = money < 0 ? "-" : string.Empty;
        if (abs < 10000)
        {
            // Amounts under 10000 are written in full, such as "¥9,999".
            return sign + "¥" + GetNumStr(abs);
        }
        // Below 100000000 the unit is 10000, otherwise 100000000.
        long unit = abs < 100000000 ? 10000 : 100000000;
        string unitStr = unit == 10000 ? "万" : "亿";
        // Scaling by 100, truncating and dividing by 100 keeps two decimals without rounding up;
        // decimal keeps the multiply from overflowing a long. 56789 gives 567.89, truncated to
        // 567, so "¥5.67万"; 123456789 gives "¥1.23亿"; 20000 gives 2, and "0.##" drops the empty
        // decimals, giving "¥2万".
        decimal v = decimal.Truncate((decimal)abs * 100 / unit) / 100;
        return sign + "¥" + v.ToString("0.##", CultureInfo.InvariantCulture) + unitStr;
    }

    public static string GetTotalMoneyStr(long money)
    {
        // Pattern 24 takes label 17 and the formatted amount, giving label, separator and amount
        // in one string.
        return string.Format(GetLgById(24), GetLgById(17), GetMoneyStr(money));
    }

    public static string GetCurAndMax2(int cur, int max)
    {
        // 3 and 5 give "3/5"; the two values are not compared.
        return string.Format("{0}/{1}", cur, max);
    }
    #endregion

    #region 项目
    public static string GetProjectName(Projectinfo info)
    {
        // A missing project gives the plain none text, without brackets.
        if (info == null)
        {
            return noneStr;
        }
        return GetProjectName(info.Name);
    }

    public static string GetProjectName(string name)
    {
        // Wraps the name in title brackets; a null name gives empty brackets, since string.Format
        // prints null as empty.
        return string.Format("《{0}》", name);
    }

    // 列表里的项目名，没有项目为“无”
    public static string GetProjectName2(Projectinfo info)
    {
        if (info == null)
        {
            return noneStr;
        }
        // Unlike GetProjectName, no brackets are added.
        return info.Name;
    }

    public static string GetGameTypeInfoLg(ProjectType type)
    {
        // Each real type has a fixed name; ProjectType_count and any cast value outside the enum
        // give an empty string.
        switch (type)
        {
            case ProjectType.xiaoshuo: return "小说";
            case ProjectType.dongzuo: return "动作";
            case ProjectType.ertong: return "儿童";
            case ProjectType.juesebanyan: return "角色扮演";
            case ProjectType.jingsu: return "竞速";
            case ProjectType.kapai: return "卡牌";
            case ProjectType.moni: return "模拟";
            case ProjectType.tiyu: return "体育";
            case ProjectType.xiuxian: return "休闲";
            case ProjectType.yizhi: return "益智";
            case ProjectType.zuanshi: return "氪金";
            default: return string.Empty;
        }
    }

    public static string RandomProjectName()
    {
        // Random.Range with int bounds excludes the upper one, so every index from 0 to Length-1
        // can come up.
        return projectNames[UnityEngine.Random.Range(0, projectNames.Length)];
    }

    public static string RandomStudioName()
    {
        return studioNames[UnityEngine.Random.Range(0, studioNames.Length)];
    }

    // 评价：星级 + 评语
    public static string GetScoreInfo(int score, int scoreId)
    {
        // Out-of-range scores clamp to the nearest row, and the stars follow the row, not the raw
        // score. Score 7 with scoreId 10 uses row 4, which has four comments, five filled stars
        // and comment 10 wrapped to 2; score 0 gives one filled and four hollow stars.
        int row = ScoreRow(score);
        string[] list = scoreTexts[row];
        int stars = row + 1;
        return string.Format("{0}{1} {2}", new string('★', stars), new string('☆', 5 - stars), list[Wrap(scoreId, list.Length)]);
    }

    public static int RandomScoreIndex(int score)
    {
        // Returns an index valid for that score's row, to be passed with the same score to
        // GetScoreInfo; row 4 has four comments, the others three.
        return UnityEngine.Random.Range(0, scoreTexts[ScoreRow(score)].Length);
    }

    static int ScoreRow(int score)
    {
        // Scores below 1 map to row 0, above 5 to row 4, and 1 to 5 to rows 0 to 4.
        if (score < 1) return 0;
        if (5 < score) return 4;
        return score - 1;
    }
    #endregion

    #region 员工
    public static string GetPeoName(bool sex, int surnameId, int nameId)
    {
        // The sex flag picks the given-name list, which should be the one RandomName used for
        // these indexes; both indexes wrap, so -1 gives the last entry.
        string[] names = sex ? maleNames : femaleNames;
        return surnames[Wrap(surnameId, surnames.Length)] + names[Wrap(nameId, names.Length)];
    }

    public static void RandomName(bool sex, ref int surnameId, ref int nameId)
    {
        string[] names = sex ? maleNames : femaleNames;
        // Results come back through the ref parameters; pass the same sex to GetPeoName later.
        surnameId = UnityEngine.Random.Range(0, surnames.Length);
        nameId = UnityEngine.Random.Range(0, names.Length);
    }

    static int Wrap(int id, int length)
    {
        // C# % keeps the dividend's sign, so adding length and taking % again lands in 0 to
        // length-1: (-1, 30) gives 29 and (31, 30) gives 1. A length of 0 would throw
        // DivideByZeroException; every array passed here is non-empty.
        return ((id % length) + length) % length;
    }

    // true 为男
    public static string GetSex(bool sex)
    {
        return sex ? "男" : "女";
    }

    public static string GetPeoTypeStr(PeopleType type)
    {
        // Any value other than chengxu yields the meishu text.
        return type == PeopleType.chengxu ? "程序" : "美术";
    }

    public static string GetXueLitName(XueLiType type)
    {
        // Cast values outside the enum wrap, so 5 shows the first name.
        return xueLiNames[Wrap((int)type, xueLiNames.Length)];
    }

    public static string GetZhaoPingStr(ZhaoPingType type)
    {
        // Values outside the three members give an empty string.
        switch (type)
        {
            case ZhaoPingType.ZhaoPingType_xiaozhao: return "校园招聘";
            case ZhaoPingType.ZhaoPingType_shehui: return "社会招聘";
            case ZhaoPingType.ZhaoPingType_lietou: return "猎头";
            default: return string.Empty;
        }
    }

    public static string GetPeoPleNumLg(int num)
    {
        // Zero and negative counts both give the fixed no-people text.
        if (num <= 0)
        {
            return "暂无人员";
        }
        return string.Format("{0}人", num);
    }

    public static string GetPeoPleNumLgIsRed(int num, bool isRed)
    {
        string str = GetPeoPleNumLg(num);
        if (isRed)
        {
            // Wraps the text in a color tag, which shows as color only where the Text renders rich
            // text.
            return string.Format("<color=#BE0702>{0}</color>", str);
        }
        return str;
    }

    public static string GetAddWagesLg()
    {
        return addWagesTexts[UnityEngine.Random.Range(0, addWagesTexts.Length)];
    }
    #endregion

    #region 成就
    public static string GetChengJiuName(ChengJiuType type)
    {
        // Fixed name per member and empty text for any other value; GetChengJiuDes below has the
        // same layout for condition texts.
        switch (type)
        {
            case ChengJiuType.studioname_0: return "改头换面";
            case ChengJiuType.projectname_5: return "取名新手";
            case ChengJiuType.projectname_10: return "取名达人";
            case ChengJiuType.projectname_50: return "取名大师";
            case ChengJiuType.ChengJiuType_pochang_5: return "屡败屡战";
            case ChengJiuType.ChengJiuType_pochang_15: return "百折不挠";
            case ChengJiuType.ChengJiuType_xiaozhao_500: return "桃李满天下";
            case ChengJiuType.ChengJiuType_playads_5: return "广告新人";
            case ChengJiuType.ChengJiuType_playads_15: return "广告常客";
            case ChengJiuType.ChengJiuType_playads_40: return "广告达人";
            case ChengJiuType.ChengJiuType_playads_60: return "广告专家";
            case ChengJiuType.ChengJiuType_playads_80: return "广告大师";
            case ChengJiuType.ChengJiuType_playads_150: return "广告宗师";
            case ChengJiuType.ChengJiuType_playads_512: return "真爱粉";
            case ChengJiuType.ChengJiuType_feiqiu_1: return "非酋";
            case ChengJiuType.ChengJiuType_feiqiu_5: return "资深非酋";
            case ChengJiuType.ChengJiuType_feiqiu_20: return "非酋之王";
            case ChengJiuType.ChengJiuType_feiqiu_50: return "霉运之神";
            case ChengJiuType.ChengJiuType_ouhuang_1: return "欧皇";
            case ChengJiuType.ChengJiuType_ouhuang_5: return "资深欧皇";
            case ChengJiuType.ChengJiuType_ouhuang_20: return "欧皇之王";
            case ChengJiuType.ChengJiuType_ouhuang_50: return "天选之人";
            case ChengJiuType.ChengJiuType_diyitongjin_100: return "第一桶金";
            case ChengJiuType.ChengJiuType_xiaomubiao: return "小目标";
            default: return string.Empty;
        }
    }

    public static string GetChengJiuDes(ChengJiuType type)
    {
        switch (type)
        {
            case ChengJiuType.studioname_0: return "修改一次工作室名称";
            case ChengJiuType.projectname_5: return "修改项目名称5次";
            case ChengJiuType.projectname_10: return "修改项目名称10次";
            case ChengJiuType.projectname_50: return "修改项目名称50次";
            case ChengJiuType.ChengJiuType_pochang_5: return "破产5次";
            case ChengJiuType.ChengJiuType_pochang_15: return "破产15次";
            case ChengJiuType.ChengJiuType_xiaozhao_500: return "通过校园招聘录用500名员工";
            case ChengJiuType.ChengJiuType_playads_5: return "观看广告5次";
            case ChengJiuType.ChengJiuType_playads_15: return "观看广告15次";
            case ChengJiuType.ChengJiuType_playads_40: return "观看广告40次";
            case ChengJiuType.ChengJiuType_playads_60: return "观看广告60次";
            case ChengJiuType.ChengJiuType_playads_80: return "观看广告80次";
            case ChengJiuType.ChengJiuType_playads_150: return "观看广告150次";
            case ChengJiuType.ChengJiuType_playads_512: return "观看广告521次";
            case ChengJiuType.ChengJiuType_feiqiu_1: return "遭遇霉运之神1次";
            case ChengJiuType.ChengJiuType_feiqiu_5: return "遭遇霉运之神5次";
            case ChengJiuType.ChengJiuType_feiqiu_20: return "遭遇霉运之神20次";
            case ChengJiuType.ChengJiuType_feiqiu_50: return "遭遇霉运之神50次";
            case ChengJiuType.ChengJiuType_ouhuang_1: return "好运降临1次";
            case ChengJiuType.ChengJiuType_ouhuang_5: return "好运降临5次";
            case ChengJiuType.ChengJiuType_ouhuang_20: return "好运降临20次";
            case ChengJiuType.ChengJiuType_ouhuang_50: return "好运降临50次";
            case ChengJiuType.ChengJiuType_diyitongjin_100: return "资金达到100万";
            case ChengJiuType.ChengJiuType_xiaomubiao: return "资金达到1亿";
            default: return string.Empty;
        }
    }
    #endregion

    #region 其他
    public static string GetArrow(int dir)
    {
        // Only positive values give the up arrow; zero counts as down.
        return 0 < dir ? "↑" : "↓";
    }

    // weekDay：1 周一 ... 7 周日
    public static string GetWeekName(int weekDay)
    {
        // 0 wraps to index 6, the last name, and 8 back to index 0.
        return weekNames[Wrap(weekDay - 1, weekNames.Length)];
    }

    // 暂停中 + 0~3 个点
    public static string GetPauseStr(int index)
    {
        // The dot count cycles with the index: 5 gives one dot, 4 gives none.
        return "暂停中" + new string('.', Wrap(index, 4));
    }

    public static string GetHotelLvlStr(int lvl)
    {
        // No range check; 0 gives "0星".
        return string.Format("{0}星", lvl);
    }

    public static string GetJoinQQStr()
    {
        // Inserts GlobaleData's value into a fixed label.
        return string.Format("玩家QQ群：{0}", GlobaleData.GetQQString());
    }

    public static string GetKakaBirthday()
    {
        // Fixed text that takes no arguments, as does GetOtherPeopleBirthday.
        return "今天是卡卡的生日！卡卡是工作室最忠实的玩家，她给大家寄来了蛋糕，还附上了一个大红包。";
    }

    public static string GetOtherPeopleBirthday()
    {
        return "红包发下去了，寿星们开心极了，纷纷表示会更加努力工作！";
    }
    #endregion
}
