/*
 * Plays the game through Host.Do exactly as typed commands would, then checks the objects, tweens,
 * positions and save file that those commands leave behind. The constructor gives each test a
 * fresh save path, puts back the statics an earlier test may have changed and reloads the title,
 * so each test begins on a new title scene with no save. Save writes a chosen set of open levels
 * and one score before start is clicked, and Saved reads the file back so a check sees what was
 * written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, played through the start's scenes. The tests share the engine's
// static state, so they stay in this one class and run one at a time, each with its own save file.
public class JobTests
{
    /// <summary>
    /// Winning sets the time scale to 0, the exit buttons set quit, and a held joystick direction
    /// would keep moving the player, so all three are reset here.
    /// </summary>
    public JobTests()
    {
        // GetRandomFileName only makes a name and creates no file, so no save exists yet and the
        // first click on start has to write one.
        Globel.url = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Application.quit = false;
        Time.timeScale = 1;
        EasyJoystick.held = new Vector2();
        Host.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Host.Do(line);
    }

    /// <summary>
    /// Unlike Do's target lookup, this also finds inactive objects, so a hidden panel's activeSelf
    /// can be checked.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static UITweener Tween(string name) => Find(name).GetComponent<UITweener>();
    static Vector3 Position(string name) => Find(name).transform.position;

    /// <summary>
    /// Index i becomes map i / 9 and part i % 9, matching the picker's button numbering. The open
    /// predicate picks which levels are playable, and every part gets the same score.
    /// </summary>
    static void Save(Func<int, bool> open, int score = 0) =>
        WriteJson.GetInstance().Write(Globel.url, Enumerable.Range(0, 27).Select(i => new Part { map = i / 9, part = i % 9, canChose = open(i), score = score }).ToArray());

    static Part Saved(int index)
    {
        ReadJson.GetInstance().Read(Globel.url);
        return Globel.parts[index];
    }

    [Fact]
    public void NewGameWritesTheSaveOnceAndOpensThePicker()
    {
        Play("click start");
        Assert.Equal("chosemap", Application.loadedLevelName);
        ReadJson.GetInstance().Read(Globel.url);
        // A new save opens only the first level of each of the three maps: indexes 0, 9 and 18.
        Assert.Equal(new[] { 0, 9, 18 }, Enumerable.Range(0, 27).Where(i => Globel.parts[i].canChose));
        Assert.Equal((1, 4, 0), (Globel.parts[13].map, Globel.parts[13].part, Globel.parts[13].score));

        // With every level now opened, a second start must leave the file unchanged. This shows
        // the save is written only when none exists.
        WriteJson.GetInstance().ReWrite(Globel.url, Globel.parts.Select(p => new Part { map = p.map, part = p.part, canChose = true }).ToArray());
        string saved = File.ReadAllText(Globel.url);
        Play("key escape", "click start");
        Assert.Equal(saved, File.ReadAllText(Globel.url));
    }

    [Fact]
    public void GuideOpensAndBackPlaysItAway()
    {
        Play("click guide");
        Assert.True(Find("guide panel").activeSelf);
        Assert.True(Tween("guide panel").forward);
        Play("click back");
        Assert.False(Tween("guide panel").forward);
    }

    [Fact]
    public void EscapeShowsTheExitPromptAndYesOrExitQuits()
    {
        Play("key escape");
        Assert.True(Tween("exit prompt").forward);
        Play("click no");
        Assert.False(Tween("exit prompt").forward);
        Assert.False(Application.quit);
        Play("click yes");
        Assert.True(Application.quit);
        Application.quit = false;
        Play("click exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void TitleHintSwapsAboutEveryThirdOfASecond()
    {
        // Fifteen frames (0.25 s) keep the first sprite. After 25 frames (about 0.42 s) it has
        // swapped, and after 45 (0.75 s) the first sprite is back.
        Play("frames 15");
        Assert.Equal("click0", Find("click").GetComponent<UISprite>().spriteName);
        Play("frames 10");
        Assert.Equal("click1", Find("click").GetComponent<UISprite>().spriteName);
        Play("frames 20");
        Assert.Equal("click0", Find("click").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void PickerTurnsOpenLevelsOnWithTheirNumberAndLockedOnesOff()
    {
        // Level 13 is map 1, part 4, and its icon is expected as g5, one above the part. Level 9
        // starts a map yet stays locked, because this save does not open it.
        Save(i => i == 0 || i == 13);
        Play("click start");
        Assert.True(Find("level13").GetComponent<UIButton>().enabled);
        Assert.Equal("g5", Find("level13 icon").GetComponent<UISprite>().spriteName);
        Assert.False(Find("level1").GetComponent<UIButton>().enabled);
        Assert.False(Find("level9").GetComponent<UIButton>().enabled);
    }

    [Fact]
    public void PickerOpensMapsPanelsAndPlaysThemBack()
    {
        Play("click start", "click up", "click left", "click right");
        Assert.Equal(new bool?[] { true, true, null, true }, Enumerable.Range(0, 4).Select(i => Tween("maps" + i).forward));
        Play("click back3");
        Assert.False(Tween("maps3").forward);
    }

    [Fact]
    public void OnlyAnOpenLevelLoadsAndBecomesTheCurrentOne()
    {
        // A new save keeps level 1 locked, so its disabled button ignores the press and the picker
        // stays loaded.
        Play("click start", "click level1");
        Assert.Equal("chosemap", Application.loadedLevelName);
        Play("click level9");
        Assert.Equal("map1_0", Application.loadedLevelName);
        Assert.Equal((1, 0), (Globel.witchMap, Globel.witchPart));
    }

    [Fact]
    public void LevelOpensPausedAndBeginStartsTheClock()
    {
        // A best time of 125 seconds is expected as 2 minutes 5 seconds. Level 1 is map 0, part 1,
        // shown counting from one as 1-2.
        Save(i => true, 125);
        Play("click start", "click level1", "frames 60");
        Assert.Equal("关卡：1-2", Find("level").GetComponent<UILabel>().text);
        Assert.Equal("最佳时间：2：5", Find("best time").GetComponent<UILabel>().text);
        Assert.Equal("当前时间：0：0", Find("time").GetComponent<UILabel>().text);
        Assert.False(Find("joystick").activeSelf);
        // The click's frame plus 100 more come to about 1.68 s, which the clock shows as 0 minutes
        // 1 second.
        Play("click begin", "frames 100");
        Assert.True(Find("joystick").activeSelf);
        Assert.Equal("当前时间：0：1", Find("time").GetComponent<UILabel>().text);
    }

    [Fact]
    public void JoystickMovesThePlayerOnlyWhenNotPausedAndTheCameraFollows()
    {
        Play("click start", "click level0", "move 1 0", "frames 30");
        Assert.Equal(Position("savepoint0"), Position("player"));
        // The direction is still held. The click's frame and 59 more make one second at speed 5,
        // so the player ends five units right of the savepoint.
        Play("click begin", "frames 59");
        Assert.Equal(Position("savepoint0").x + 5, Position("player").x, 1);
        Assert.Equal(Position("player") + new Vector3(0, 0, -10), Position("camera"));
    }

    [Fact]
    public void PlayerTurnsAndSpringsStopAndContinueChangeIt()
    {
        Play("click start", "click level0", "click begin", "frames 59");
        Assert.Equal(70, Find("player").transform.eulerAngles.z, 1);
        // A spring reverses the turn, undoing the 70 degrees in one second. Stop then holds the
        // angle, and continue resumes turning the same reversed way, down to -70.
        Play("touch spring", "frames 59");
        Assert.Equal(0, Find("player").transform.eulerAngles.z, 1);
        Play("touch stop", "frames 30");
        Assert.Equal(0, Find("player").transform.eulerAngles.z, 1);
        Play("touch continue", "frames 59");
        Assert.Equal(-70, Find("player").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void WallPutsThePlayerBackAtTheLastSavepoint()
    {
        // The player moves off for half a second and is let go, so the move back is visible. The
        // spring sets direction -1 before the wall.
        Play("click start", "click level0", "click begin", "move 1 0", "frames 30", "move 0 0", "touch spring", "touch wall");
        Assert.Equal(Position("savepoint0"), Position("player"));
        Assert.True(Find("player").GetComponent<AudioSource>().played);
        Assert.Equal(-1, Find("player").GetComponent<RotationScript>().direction);
        Play("touch savepoint1", "touch wall");
        Assert.Equal(Position("savepoint1"), Position("player"));
        Assert.Equal(-1, Find("player").GetComponent<RotationScript>().direction);
    }

    [Fact]
    public void EndpointAppearsAtASpawnPointAndReachingItWins()
    {
        Play("click start", "click level0", "click begin");
        // The endpoint found here is the spawner's copy, because the prefab was removed from the
        // scene's objects. It must sit on one of the 21 spawn points.
        Assert.Contains(Position("endpoint"), Enumerable.Range(0, 21).Select(i => Find("spawner").transform.GetChild(i).position));
        Play("touch endpoint");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("joystick").activeSelf);
        Assert.True(Find("win panel").activeSelf);
    }

    [Fact]
    public void WinKeepsOnlyAFirstOrBetterTimeAndOpensTheNextLevel()
    {
        // 120 frames, about two seconds, save a score of 2 and open level 1.
        Play("click start", "click level0", "click begin", "frames 120", "touch endpoint", "click back");
        Assert.Equal("chosemap", Application.loadedLevelName);
        Assert.Equal(2, Saved(0).score);
        Assert.True(Saved(1).canChose);
        // A slower run of about 3.3 s keeps the stored 2, and restart reloads the same level.
        Play("click level0", "click begin", "frames 200", "touch endpoint", "click restart");
        Assert.Equal("map0_0", Application.loadedLevelName);
        Assert.Equal(2, Saved(0).score);
        // A run of about one second beats 2 and replaces it with 1.
        Play("click begin", "frames 60", "touch endpoint", "click back");
        Assert.Equal(1, Saved(0).score);
    }

    [Fact]
    public void NextOpensTheFollowingLevelButNoneAfterTheLast()
    {
        Save(i => true);
        // Next from map 0's last level crosses to map 1's first. From level 25, which is map 2
        // part 7, it goes on to map 2 part 8.
        Play("click start", "click level8", "click begin", "touch endpoint", "click next");
        Assert.Equal("map1_0", Application.loadedLevelName);
        Play("key escape", "click level25", "click begin", "touch endpoint", "click next");
        Assert.Equal("map2_8", Application.loadedLevelName);
        // From level 26, the last of all, next loads nothing, and back still saves its two-second
        // time at index 26.
        Play("click begin", "frames 120", "touch endpoint", "click next");
        Assert.Equal("map2_8", Application.loadedLevelName);
        Play("click back");
        Assert.Equal("chosemap", Application.loadedLevelName);
        Assert.Equal(2, Saved(26).score);
    }

    [Fact]
    public void EscapeLeavesALevelWithoutSavingAndThePickerForTheTitle()
    {
        Play("click start", "click level0", "click begin", "frames 120", "key escape");
        Assert.Equal("chosemap", Application.loadedLevelName);
        Assert.Equal(0, Saved(0).score);
        Assert.False(Saved(1).canChose);
        Play("key escape");
        Assert.Equal("begin", Application.loadedLevelName);
        // Two escapes rebuild the title, and its hint has swapped again after 25 more frames, so
        // the animation runs anew with the scene.
        Play("click start", "click level0", "key escape", "key escape", "frames 25");
        Assert.Equal("click1", Find("click").GetComponent<UISprite>().spriteName);
    }
}
