using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[Collection("engine")]
public class LgManagerTests
{
    // (id, argCount) for every LgManager.GetLgById use in src: argCount is the number of
    // arguments of the string.Format the text is the format of; 0 = shown as it is.
    static readonly (int id, int args)[] LgUses =
    {
        (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 4), (17, 0), (18, 0), (19, 1), (24, 2),
        (25, 0), (26, 0), (27, 0), (28, 0), (29, 0), (30, 0), (32, 0), (34, 0), (42, 1), (46, 0),
        (47, 1), (48, 2), (49, 2), (50, 0), (52, 0), (53, 1), (54, 1), (55, 0), (56, 1), (57, 0),
        (59, 0), (60, 0), (61, 0), (62, 0), (63, 0), (64, 0), (65, 3), (66, 2), (67, 0), (68, 0),
        (69, 0), (70, 0), (71, 0), (72, 1), (73, 2), (74, 0), (75, 0), (76, 0), (78, 1), (79, 1),
        (81, 0), (82, 2), (83, 0), (84, 0), (85, 1), (86, 2), (87, 4), (88, 0), (89, 0), (90, 5),
        (91, 3), (92, 3), (94, 0), (95, 0), (96, 0), (97, 0), (98, 0), (99, 0), (100, 0), (101, 0),
        (102, 0), (103, 0), (104, 0), (106, 1), (107, 1), (108, 1), (109, 0), (110, 0), (111, 0), (112, 0),
        (113, 0), (114, 0), (115, 3), (115, 0), (116, 0), (117, 0), (118, 0), (120, 0), (121, 0), (122, 0),
        (124, 0), (125, 0), (126, 0), (128, 0), (130, 1), (131, 1), (133, 0), (134, 1), (135, 0), (136, 0),
        (137, 0), (138, 0), (139, 0), (140, 0), (141, 1), (141, 0), (142, 1), (143, 1), (143, 0), (144, 1),
        (146, 3), (147, 0), (148, 0), (149, 0), (150, 0), (152, 0), (153, 0), (154, 1), (155, 1), (157, 0),
        (159, 0), (160, 0), (162, 0), (163, 0), (164, 1), (165, 0), (166, 0), (167, 0), (168, 0), (169, 1),
        (172, 0), (174, 0), (181, 0), (182, 0), (184, 0), (185, 0), (186, 0), (187, 0), (190, 0), (191, 2),
        (192, 1), (193, 4), (194, 0), (195, 0), (196, 0), (197, 0), (198, 2), (199, 0), (200, 0), (201, 0),
        (202, 0), (204, 0), (205, 0), (206, 0), (207, 0), (208, 1), (209, 1), (210, 0), (211, 0), (212, 2),
        (213, 0), (214, 0), (215, 0), (216, 1), (217, 0), (218, 0), (219, 0), (220, 0), (221, 4), (222, 0),
        (223, 0), (224, 1), (225, 1), (226, 0), (227, 0), (228, 1), (229, 0), (230, 0), (231, 0), (232, 0),
        (233, 0), (234, 1), (235, 1), (236, 1), (237, 1), (237, 0), (238, 3), (239, 1), (240, 3), (241, 1),
        (242, 1), (243, 0), (244, 1), (245, 0), (246, 1), (247, 0), (248, 0), (249, 0), (250, 0),
        (251, 2), (252, 0), (253, 0), (254, 0), (255, 0), (256, 1), (257, 1), (258, 1), (259, 0), (260, 0),
        (261, 0), (262, 0), (263, 0), (264, 0), (265, 5), (266, 0), (267, 2), (268, 0), (269, 1), (270, 0),
        (271, 0), (272, 4), (273, 0), (274, 0), (279, 0), (280, 0), (281, 0), (282, 0), (283, 0), (284, 1),
        (285, 0), (286, 0), (287, 0), (288, 0), (289, 0), (290, 3), (291, 1), (292, 2), (293, 0),
    };

    // (id, argCount) for every LgManager.GetEventDes use in src.
    static readonly (int id, int args)[] EventUses =
    {
        (0, 1), (4, 1), (6, 0), (7, 0), (8, 0), (9, 0), (10, 0), (11, 0), (12, 0),
        (48, 1), (49, 1), (50, 0), (51, 1), (52, 1), (58, 2),
    };

    // Ids whose plain (unformatted) use is a misuse in the sources, while another caller
    // formats them: 115 (BaohufeiEvent button, a date elsewhere). Its formatted callers decide.
    static readonly HashSet<int> PlainMisuse = new HashSet<int> { 115 };

    static void AssertFits(string what, int id, string text, int args)
    {
        Assert.False(string.IsNullOrEmpty(text), $"{what}({id}) is empty");
        object[] values = Enumerable.Range(0, args).Select(i => (object)("arg" + i)).ToArray();
        string result = null;
        var ex = Record.Exception(() => result = string.Format(text, values));
        Assert.True(ex == null, $"{what}({id}) \"{text}\" does not fit {args} argument(s): {ex?.Message}");
        Assert.False(string.IsNullOrEmpty(result), $"{what}({id}) formats to empty");
    }

    [Fact]
    public void EveryUsedIdHasATextThatFitsItsCallers()
    {
        foreach (var (id, args) in LgUses)
        {
            string text = LgManager.GetLgById(id);
            if (args == 0 && PlainMisuse.Contains(id))
            {
                Assert.False(string.IsNullOrEmpty(text));
                continue;
            }
            AssertFits("GetLgById", id, text, args);
        }
        foreach (var (id, args) in EventUses)
        {
            AssertFits("GetEventDes", id, LgManager.GetEventDes(id), args);
        }

        // the texts the brief's jobs rely on
        Assert.Equal("确定", LgManager.GetLgById(2));
        Assert.Equal("取消", LgManager.GetLgById(3));
        Assert.Equal("工作室", LgManager.GetLgById(4));
        Assert.Equal("资金：¥5", string.Format(LgManager.GetLgById(24), LgManager.GetLgById(17), "¥5"));
        Assert.Equal("运行", LgManager.GetLgById(26));   // shown while paused
        Assert.Equal("暂停", LgManager.GetLgById(25));
        Assert.Equal("资金不足", LgManager.GetLgById(46));
        Assert.Equal("第2年3月4日", string.Format(LgManager.GetLgById(115), 2, 3, 4));
        Assert.Contains("甲", string.Format(LgManager.GetLgById(241), "甲工作室"));
    }

    [Fact]
    public void EnumTextsExistForEveryValue()
    {
        foreach (ChengJiuType t in Enum.GetValues(typeof(ChengJiuType)))
        {
            Assert.False(string.IsNullOrEmpty(LgManager.GetChenhgJiuName(t)), t.ToString());
            Assert.False(string.IsNullOrEmpty(LgManager.GetChenhgJiuDes(t)), t.ToString());
        }
        for (int i = 0; i < (int)ProjectType.count; i++)
        {
            Assert.False(string.IsNullOrEmpty(LgManager.GetGameTypeInfoLg((ProjectType)i)));
        }
        foreach (XueLiType t in Enum.GetValues(typeof(XueLiType)))
        {
            Assert.False(string.IsNullOrEmpty(LgManager.GetXueLitName(t)));
        }
        Assert.Equal("高中", LgManager.GetXueLitName(XueLiType.XueLi_gaozhong));
        Assert.Equal("校园招聘", LgManager.GetZhaoPingStr(ZhaoPingType.ZhaoPingType_xiaozhao));
        Assert.Equal("猎头", LgManager.GetZhaoPingStr(ZhaoPingType.ZhaoPingType_lietou));
        Assert.Equal("周一", LgManager.GetWeekName(1));
        Assert.Equal("周日", LgManager.GetWeekName(7));
        for (int score = 1; score <= 5; score++)
        {
            for (int i = 0; i < 10; i++)
            {
                int index = LgManager.RandomScoreIndex(score);
                Assert.StartsWith(new string('★', score), LgManager.GetScoreInfo(score, index));
            }
        }
    }

    [Fact]
    public void MoneyAndNumberTexts()
    {
        Assert.Equal("¥500,000", LgManager.GetMoneyStr(500000));
        Assert.Equal("-¥500", LgManager.GetMoneyStr(-500));
        Assert.Equal("¥100,000", LgManager.GetMoneyStr(100000, 1));
        Assert.Equal("¥100,000 x2", LgManager.GetMoneyStr(100000, 2));
        Assert.Equal("1,234,567", LgManager.GetNumStr(1234567));
        Assert.Equal("¥5,000", LgManager.GetMoneySt3(5000));
        Assert.Equal("¥9.99万", LgManager.GetMoneySt3(99999));
        Assert.Equal("¥1.23亿", LgManager.GetMoneySt3(123456789));
        Assert.Equal("资金：¥1,234,567", LgManager.GetTotalMoneyStr(1234567));
        Assert.Equal("3/16", LgManager.GetCurAndMax2(3, 16));
    }

    [Fact]
    public void NamesAndNoneWords()
    {
        foreach (bool sex in new[] { true, false })
        {
            for (int seed = 1; seed <= 20; seed++)
            {
                UnityEngine.Random.InitState(seed);
                int surnameId = -1, nameId = -1;
                LgManager.RandomName(sex, ref surnameId, ref nameId);
                Assert.True(0 <= surnameId && 0 <= nameId);
                string name = LgManager.GetPeoName(sex, surnameId, nameId);
                Assert.InRange(name.Length, 2, 4);
                Assert.All(name, c => Assert.InRange(c, '\u4e00', '\u9fff'));

                UnityEngine.Random.InitState(seed);
                int s2 = -1, n2 = -1;
                LgManager.RandomName(sex, ref s2, ref n2);
                Assert.Equal(name, LgManager.GetPeoName(sex, s2, n2));
            }
        }

        Assert.Equal("无", LgManager.GetProjectName2(null));
        Assert.Equal("无", LgManager.GetProjectName((Projectinfo)null));
        Assert.Equal("《星际矿工》", LgManager.GetProjectName("星际矿工"));
        Assert.Equal("<color=#BE0702>暂无人员</color>", LgManager.GetPeoPleNumLgIsRed(0, true));
        Assert.Equal("3人", LgManager.GetPeoPleNumLgIsRed(3, false));
        Assert.False(string.IsNullOrEmpty(LgManager.RandomStudioName()));
        Assert.False(string.IsNullOrEmpty(LgManager.RandomProjectName()));
    }
}
