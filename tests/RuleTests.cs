/*
 * Tests the rules the jobs depend on, one at a time: waypoint typing, steering at junctions, the
 * maze and colours each level gets, when a revive is offered, when interstitials start, skin
 * unlock progress and HideAtStart. Two tests loop through cases and call Fresh inside the loop, so
 * each case gets an empty save and the same random seed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest {
    [Fact]
    public void PelletPlacerTellsSelectorsCornersAndNone() {
        Start(1);
        Waypoint[] wps = Object.FindObjectsOfType<Waypoint>();
        // Level 2 has five Selector junctions with their models shown and four Corners with their
        // models hidden.
        Assert.Equal(5, wps.Count(wp => wp.wpType == "Selector" && wp.model.activeSelf));
        Assert.Equal(4, wps.Count(wp => wp.wpType == "Corner" && !wp.model.activeSelf));
        Waypoint center = wps.Single(wp => wp.transform.position == new Vector3(0, 0.5f, 0));
        Assert.True(center.up && center.right && center.down && center.left);
        // A copy placed far from the maze finds no open side in any of the four directions, so it
        // is typed None.
        Waypoint lone = Object.Instantiate(wps[0], new Vector3(100, 0.5f, 100), Quaternion.identity);
        Find<PelletPlacer>().Raycast4DirectionsAroundWaypoint(lone);
        Assert.Equal("None", lone.wpType);
    }

    [Theory]
    [InlineData("swipe right", 6, 1)]               // a junction, no swipe, no way on: an open side
    [InlineData("swipe right|swipe down", 6, -1)]   // a junction: the swiped side
    [InlineData("swipe right|swipe left", 6, 1)]    // never back into itself
    [InlineData("swipe up|swipe left|wait 1.2", -6, -1)] // a junction, no swipe: straight on
    public void TheSnakeTurnsAtJunctions(string swipes, float x, float zSign) {
        Start(1);
        Do(swipes.Split('|'));
        Do("wait 0.5");
        Assert.Equal(x, Head.x, 3);
        // Head x is checked to 3 decimal places and z only by its sign, enough to tell which side
        // the snake took.
        Assert.Equal(zSign, System.Math.Sign(Head.z));
    }

    [Fact]
    public void MazeAndColoursFollowTheLevel() {
        // Levels 0 and 2 share the 38-pellet maze and levels 1 and 41 the 28-pellet one, while the
        // background colour follows the level index's parity.
        int[] levels = { 0, 1, 2, 41 }, pellets = { 38, 28, 38, 28 };
        for (int i = 0; i < levels.Length; i++) {
            Fresh();
            Start(levels[i]);
            Assert.Equal(pellets[i], Game.GetTotalPellets());
            Assert.Equal(Find<ColorManager>().colorsBG[levels[i] % 2], Game.cam.backgroundColor);
        }
    }

    [Fact]
    public void ReviveNeedsAWatchedVideo() {
        Start(1);
        RunIntoBody();
        // Deciding not to revive restarts level 2 straight away, without the Ouch screen.
        Game.DecideToReviveOrNot(false);
        Do("wait 0.6");
        Assert.Contains("LevelText: LEVEL 2", Screen);
        Assert.DoesNotContain("OuchText", Screen);
        Do("wait 0.5");
        RunIntoBody();
        // ClickNoThanks on the revive panel also restarts and puts the head back at the centre.
        Do("press GameManager ClickNoThanks", "wait 0.6");
        Assert.Equal(new Vector3(0, 0.5f, 0), Head);
        Fresh();
        VoodooSauce.rewardedVideoAvailable = false;
        Start(1);
        RunIntoBody();
        Assert.Null(Obj("RevivePanel"));
        Do("press GameManager ClickNoThanks", "wait 0.6");
        // With no rewarded video no revive panel appears, NoThanks leaves the snake where it
        // crashed, and only TapToContinue restarts.
        Assert.NotEqual(new Vector3(0, 0.5f, 0), Head);
        Do("press GameManager TapToContinue", "wait 0.6");
        Assert.DoesNotContain("OuchText", Screen);
        Assert.Equal(new Vector3(0, 0.5f, 0), Head);
    }

    [Fact]
    public void NoInterstitialBeforeLevelFive() {
        Start(4);
        int shown = VoodooSauce.interstitialsShown;
        Do("press GameManager QuickRestart", "wait 0.6");
        // A quick restart on level 5 shows no interstitial.
        Assert.Equal(shown, VoodooSauce.interstitialsShown);
        Assert.Contains("LevelText: LEVEL 5", Screen);
        // Moving up one level to LEVEL 6 makes the next quick restart show exactly one
        // interstitial.
        Do("press GameManager CheatUnlockLevel 1", "press GameManager CheatConfirmLevel", "wait 0.1", "press GameManager QuickRestart", "wait 0.6");
        Assert.Equal(shown + 1, VoodooSauce.interstitialsShown);
        Assert.Contains("LevelText: LEVEL 6", Screen);
    }

    [Fact]
    public void SkinUnlockProgress() {
        Start();
        SkinShop shop = Find<SkinShop>();
        Assert.Equal(1, shop.CheckUnlockProgress(0));
        Assert.Equal(0, shop.CheckUnlockProgress(1));
        Do("press GameManager IncreaseCoins 5");
        // Progress runs from 0 to 1: the default skin reads 1, and skin 1 reads 0 until its 5-coin
        // price is held.
        Assert.Equal(1, shop.CheckUnlockProgress(1));
        Assert.Equal(0, shop.CheckUnlockProgress(3));
        shop.skinUnlocks[3] = "stars world 1";
        // With a goal of stars in world 1, progress reads 40f / 120, about 0.333.
        Assert.Equal(40f / 120, shop.CheckUnlockProgress(3));
    }

    [Fact]
    public void HideAtStartHidesItsMesh() {
        Start();
        GameObject marker = new GameObject("Marker");
        MeshRenderer mesh = marker.AddComponent<MeshRenderer>();
        marker.AddComponent<HideAtStart>();
        // HideAtStart added at run time turns its object's mesh renderer off within 0.1 seconds.
        Do("wait 0.1");
        Assert.False(mesh.enabled);
    }
}
