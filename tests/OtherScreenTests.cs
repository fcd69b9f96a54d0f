/*
 * Checks the screen opened by OtherClick, which has a star-level tab and an other-games tab, along
 * with link opening, the sample box, tips, music, stored preferences and line-chart data. Helpers
 * find the tabs as elm children of list0's scroll content and read star marks and game cells from
 * them. Opened links are checked through EngineLoop.OpenedUrls, which keeps them in call order.
 * Two tests restart with Scene.Load to see what stays in the data folder and on the game object's
 * audio sources.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class OtherScreenTests
{
    private static Game NewGame()
    {
        Game game = Scene.NewGame();
        Scene.Frames(1);
        return game;
    }

    private static Transform Elm(Game game, int index)
    {
        // Tabs sit under the scroll content as elm0, elm1 and so on; elm0 holds the stars and elm1
        // the other-games list.
        return game.OtherUI.transform.Find("list0").GetComponent<ScrollRect>().content.Find("elm" + index);
    }

    private static OtherGameCell[] OtherGameCells(Game game)
    {
        // Inactive children are included, and only objects named cellPrefab(Clone) count, so only
        // instantiated copies are kept.
        return Elm(game, 1).Find("games").gameObject.GetComponentsInChildren<OtherGameCell>(true)
            .Where(c => c.name == "cellPrefab(Clone)").ToArray();
    }

    private static bool[] StarsMarked(Game game)
    {
        // Star children are named 2, 3, 4, 5 and 8, and each one's ok child is active when that
        // level is marked.
        return new[] { 2, 3, 4, 5, 8 }.Select(s => Elm(game, 0).Find(s.ToString()).Find("ok").gameObject.activeSelf).ToArray();
    }

    private static AudioSource[] Sources(Game game)
    {
        // Only sources on the game object itself are kept, not those on its children; the music
        // test uses index 0 for clicks and index 2 for music.
        return game.gameObject.GetComponentsInChildren<AudioSource>(true).Where(s => s.gameObject == game.gameObject).ToArray();
    }

    [Fact]
    public void OtherScreenShowsStarsOtherGamesAndStoreLinks()
    {
        Game game = NewGame();
        // The clock is started first, so the test can see that opening this screen pauses it and
        // closing it resumes it.
        game.FuncUI.RunClick();
        game.FuncUI.OtherClick();
        Assert.True(game.OtherUI.gameObject.activeSelf);
        Assert.True(Game.TurnBased.IsPause);
        Assert.True(Elm(game, 0).gameObject.activeSelf);
        Assert.Equal(new[] { false, false, false, false, false }, StarsMarked(game));

        game.OtherUI.ClickFunc(1);
        Assert.False(Elm(game, 0).gameObject.activeSelf);
        OtherGameCell[] cells = OtherGameCells(game);
        // Eleven cells in order, from 空间想象力 at index 0 to 数字谜题 at index 10, each with an icon
        // sprite.
        Assert.Equal(11, cells.Length);
        Assert.Equal("空间想象力", cells[0].transform.Find("name").GetComponent<Text>().text);
        Assert.Equal("数字谜题", cells[10].transform.Find("name").GetComponent<Text>().text);
        Assert.All(cells, c => Assert.NotNull(c.transform.Find("icon").GetComponent<Image>().sprite));
        Assert.Equal("othergame/icon-9", cells[2].transform.Find("icon").GetComponent<Image>().sprite.name);
        cells[2].ClickEvent();

        // Each click appends one entry in order: the clicked cell's address first, then the three
        // GlobaleData platform fields.
        game.OtherUI.TapClick();
        game.OtherUI.HaoYouClick();
        game.OtherUI.AppStoreClick();
        Assert.Equal(new[] { "https://www.taptap.com/app/195702", GlobaleData.platform_tapTap, GlobaleData.platform_haoyou, GlobaleData.platform_AppStore },
            EngineLoop.OpenedUrls);

        game.OtherUI.ClickFunc(1);
        // Opening the tab a second time still gives eleven cells, not a second set.
        Assert.Equal(11, OtherGameCells(game).Length);

        game.OtherUI.BackClick();
        Assert.False(game.OtherUI.gameObject.activeSelf);
        // Leaving the screen resumes the clock that was running before.
        Assert.False(Game.TurnBased.IsPause);
    }

    [Fact]
    public void StarLevelsAreMarkedAsTheStudioReachesThem()
    {
        Game game = NewGame();
        for (int i = 0; i < 4; i++)
        {
            // Four level-ups reach level 5, and one more reaches 8, so one call can jump several
            // levels.
            Game.GameDataManager.HotelUpLvl();
        }
        game.FuncUI.OtherClick();
        Assert.Equal(5, Game.GameDataManager.HotelLvl);
        Assert.Equal(new[] { true, true, true, true, false }, StarsMarked(game));

        Game.GameDataManager.HotelUpLvl();
        // ClickFunc(0) shows the stars tab again, and its marks match the new level.
        game.OtherUI.ClickFunc(0);
        Assert.Equal(8, Game.GameDataManager.HotelLvl);
        Assert.Equal(new[] { true, true, true, true, true }, StarsMarked(game));
    }

    [Fact]
    public void LinksOpenTheAddressForThePlatform()
    {
        Game game = NewGame();
        // Four calls give four addresses in the same order; MainUI.GameClick records
        // GlobaleData.platform_tapTap, the same value TapClick records.
        game.OpenSelfUrl();
        game.MainUI.GameClick();
        game.GamesUrl();
        game.FuncUI.OtherClick();
        game.OtherUI.ClickFunc(1);
        OtherGameCells(game)[0].ClickEvent();
        Assert.Equal(new[] { "https://apps.example/tap/game", GlobaleData.platform_tapTap, "https://apps.example/developer/games", "https://www.taptap.com/app/185818" }, EngineLoop.OpenedUrls);
    }

    [Fact]
    public void SampleBoxIsShownAndItsButtonResumesTheGame()
    {
        Game game = NewGame();
        // A new game is paused, and the sample box's button 0 closes the box and also unpauses the
        // clock.
        Assert.True(Game.TurnBased.IsPause);
        game.ShowPopBoxUI();
        Transform plane = game.PopBox.transform.Find("plane");
        Assert.True(game.PopBox.gameObject.activeSelf);
        Assert.Equal("Title 001", plane.Find("title").GetComponent<Text>().text);
        Assert.Equal("ok", plane.Find("btnlist/0/Text").GetComponent<Text>().text);

        game.PopBox.BtnClickEvent(0);
        Assert.False(game.PopBox.gameObject.activeSelf);
        Assert.False(Game.TurnBased.IsPause);
    }

    [Fact]
    public void TipIsShownWithTheDefaultTitleAndClosed()
    {
        Game game = Scene.Load();
        string tip = Tips.GetTips();
        // An empty title falls back to Lg(64), while a non-empty title is shown as given.
        game.TipsUI.Show(string.Empty, tip);
        Transform plane = game.TipsUI.transform.Find("plane");
        Assert.True(game.TipsUI.gameObject.activeSelf);
        Assert.Equal(LgManager.GetLgById(64), plane.Find("title").GetComponent<Text>().text);
        Assert.Equal(tip, plane.Find("context").GetComponent<Text>().text);
        Assert.False(string.IsNullOrEmpty(tip));

        game.TipsUI.Show("标题", tip);
        Assert.Equal("标题", plane.Find("title").GetComponent<Text>().text);

        game.TipsUI.CloseClick();
        Assert.False(game.TipsUI.gameObject.activeSelf);
    }

    [Fact]
    public void MusicPlaysAndSoundOffStopsIt()
    {
        Game game = Scene.Load();
        AudioSource[] sources = Sources(game);
        AudioSource cell = sources[0], bgm = sources[2];

        MusicManager.Instance.PlayMusic(SoundType.SoundType_bgm);
        AudioClip clip = bgm.clip;
        Assert.Equal("sound/bgm_1", clip.name);
        Assert.True(bgm.loop);
        Assert.True(bgm.isPlaying);
        // Asking for the music again keeps the same clip object.
        MusicManager.Instance.PlayMusic(SoundType.SoundType_bgm);
        Assert.Same(clip, bgm.clip);

        MusicManager.Instance.PlayMusic(SoundType.SoundType_cell);
        Assert.Equal("sound/click", cell.clip.name);
        Assert.True(cell.isPlaying);

        // Turning sound off stops every source and makes later click sounds do nothing; turning it
        // back on restarts only the music.
        MusicManager.Instance.IsPlaySound = false;
        Assert.All(sources, s => Assert.False(s.isPlaying));
        MusicManager.Instance.PlayMusic(SoundType.SoundType_cell);
        Assert.False(cell.isPlaying);

        MusicManager.Instance.IsPlaySound = true;
        Assert.True(bgm.isPlaying);
        Assert.False(cell.isPlaying);
    }

    [Fact]
    public void PreferencesSurviveAFreshLoad()
    {
        Scene.Load();
        Assert.Equal(1, GameData.GetSoundState());
        // A fresh data folder starts with sound on, backgrounds 0 and 1 unlocked and 2 locked.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 0, 1, 2 }.Select(GameData.GetBgCellIsUnLock));
        GameData.SetSoundState(0);
        GameData.SetBgCellIsUnLock(2, 1);
        // Unlocking is one-way: background 1 set back to 0 still reads 1 after the reload.
        GameData.SetBgCellIsUnLock(1, 0);
        GameData.SetCurIconId(2);

        // Load(false) keeps the data folder, so the new values are read back from it.
        Scene.Load(false);
        Assert.Equal(0, GameData.GetSoundState());
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 0, 1, 2 }.Select(GameData.GetBgCellIsUnLock));
        Assert.Equal(2, GameData.GetCurIconId());
    }

    [Fact]
    public void LineChartDataIsThePointsSetOrOneZeroPoint()
    {
        LineChatinfo info = new LineChatinfo();
        // With count 0 it returns 0 but still outputs one Vector2.zero; with count 2 it outputs
        // exactly the first two entries of vec.
        Assert.Equal(0, info.GetDataArr(out Vector2[] none));
        Assert.Equal(new[] { Vector2.zero }, none);

        info.vec[0] = new Vector2(1, 5);
        info.vec[1] = new Vector2(2, 7);
        info.count = 2;
        Assert.Equal(2, info.GetDataArr(out Vector2[] points));
        Assert.Equal(new[] { new Vector2(1, 5), new Vector2(2, 7) }, points);
    }
}
