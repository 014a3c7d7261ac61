using System.IO;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, played from the start's scene.
public class JobTests : GameTest {
    [Fact]
    public void StartALevel() {
        Start();
        Assert.Contains("LevelText: LEVEL 1", Screen);
        Assert.Contains("ScoreText: 0", Screen);
        Assert.Equal(38, Game.GetTotalPellets());
        Assert.All(Object.FindObjectsOfType<Waypoint>(), wp => Assert.Equal("Corner", wp.wpType));
        Assert.Equal(new Color(0.1f, 0.1f, 0.3f), Game.cam.backgroundColor);
        Assert.Equal(Head, Game.gameStarter.transform.position);
        Assert.True(Game.swipeInputReceiver.activeSelf);
        Do("press StartButton OnPointerDown");
        Assert.DoesNotContain("SWIPE TO START", Screen);
    }

    [Fact]
    public void SteerTheSnake() {
        Start();
        Do("wait 1");
        Assert.Equal(new Vector3(0, 0.5f, 0), Head);
        Do("swipe right", "wait 1");
        Assert.True(Head.x > 8 && Head.z == 0);
        Do("wait 1");
        Assert.True(Head.x == 14 && Head.z > 2, "turned at the corner by itself");
        Do("wait 0.5");
        Assert.True(Mathf.Abs(Game.camDummy.transform.position.z - Head.z) < 2, "the camera follows");
    }

    [Fact]
    public void EatPellets() {
        Start();
        PlayerController snake = Find<PlayerController>();
        Do("swipe right", "wait 2");
        Assert.Contains("ScoreText: 1", Screen);
        Assert.True(GameManager.pelletCombo > 9);
        Assert.Equal(8 + GameManager.score / 3, snake.GetBodyPartsNumber());
    }

    [Fact]
    public void ClearALevel() {
        Start();
        ClearLoop();
        Assert.Contains("LevelCompletedText: STAGE 1 COMPLETED!", Screen);
        Assert.Contains("TapToContinueText", Screen);
        Assert.True(Obj("EndCinematic").activeSelf);
        Assert.True(File.Exists(Path.Combine(dataDir, "playerInfo.dat")));
        Do("press GameManager TapToContinue", "wait 1");
        Assert.Contains("LevelText: LEVEL 2", Screen);
        Assert.Contains("ScoreText: 38", Screen);
        Assert.Equal(28, Game.GetTotalPellets());
    }

    [Fact]
    public void CrashAndRevive() {
        Start(1);
        RunIntoBody();
        Assert.Contains("OuchText", Screen);
        Assert.True(Obj("RevivePanel").activeSelf);
        Vector3 crashedAt = Head;
        Do("press GameManager ClickReviveButton", "wait 0.5");
        Assert.Contains("RespawnCDText: REWINDED!", Screen);
        Assert.True(Vector3.Distance(Head, crashedAt) > 5, "put back as it was a moment before");
        Do("swipe up", "wait 0.5");
        Assert.Contains("RespawnCDText: GO!", Screen);
        Do("wait 0.4");
        Assert.True(Find<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MouthOoh"), "ran over eaten pellets");
        Assert.Equal(0, GameManager.pelletCombo);
        Do("wait 3");
        Assert.Contains("OuchText", Screen);
        Assert.Null(Obj("RevivePanel"));
        Assert.Contains("TapToContinueText", Screen);
    }

    [Fact]
    public void Bonuses() {
        Start(1);
        Do("swipe up", "swipe left", "wait 0.8", "swipe right", "wait 1.2");
        Assert.Contains("+ 100", Find<SuperTextMesh>().text);
        Assert.True(Time.timeScale < 1);
        int score = GameManager.score;
        Find<Playerball>().KillEnemy(Obj("Pillar1"));
        Find<Playerball>().KillEnemy(Obj("Pillar1"));
        Assert.Equal(score + 25 + 50, GameManager.score);
    }

    [Fact]
    public void CoinsAndDiamonds() {
        Start();
        Coin coin = Find<Coin>();
        Diamond diamond = Find<Diamond>();
        Do("swipe right", "wait 5");
        Assert.Contains("CoinsText: 1", Screen);
        Assert.Contains("ShopCoinsText: 1", Screen);
        Assert.True(coin.animator.GetCurrentAnimatorStateInfo(0).IsName("PickUp"));
        Assert.True(diamond.animator.GetCurrentAnimatorStateInfo(0).IsName("PickUp"));
        Do("wait 2");
        Assert.True(coin == null && diamond == null);
    }
}
