/*
 * xUnit facts that play the game through Game.Start and Game.Step, as typed input would, and match
 * the status line returned. Time is counted in frames of 0.02 s, so 50 frames make one second.
 * Each fact loads its scene afresh with Game.Start, which takes Host's old objects out. Host and
 * Input still keep static state, so the facts depend on those of one class not running in
 * parallel, as xUnit schedules them.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Twenty frames let the player drop from y 1.2 onto the ground before a fact begins.
    /// </summary>
    static void Level()
    {
        Game.Start("level");
        Game.Step("20*");
    }

    [Fact]
    public void TitleMusicPlaysARandomSongWithItsOwnTextsAndPicksAgainWhenItEnds()
    {
        Game.Start("title");
        var line = Game.Step("");
        var song = Regex.Match(line, @"song: (.*?) \|").Groups[1].Value;
        var music = Host.objects.Find(o => o.name == "music").GetComponent<MusicManager>();
        var id = Array.IndexOf(music.SongNames, song);
        Assert.Matches($@"artist: {music.ArtistNames[id]} \| art: {song} cover \| photo: photo \d \|.*sounds: {song}$", line);
        // The first Step ran one frame, so length × 50 − 1 more frames complete the clip's length,
        // for example 199 more for a 4-second clip. Only the next frame may start another song.
        Assert.DoesNotContain("sounds", Game.Step((int)(music.radio.clip.length * 50) - 1 + "*"));
        Assert.Contains("sounds: ", Game.Step(""));
    }

    [Fact]
    public void TitleTextsStayFiveSecondsThenFadeToClearWhiteWithinASecond()
    {
        Game.Start("title");
        // 250 frames are 5 s at full alpha. 25 more are half a second and give alpha 0.5, and 50
        // more reach 0.
        Assert.Contains("titles: (1.00, 1.00, 1.00, 1.00) (1.00, 1.00, 1.00, 1.00)", Game.Step("250*"));
        Assert.Contains("titles: (1.00, 1.00, 1.00, 0.50)", Game.Step("25*"));
        Assert.Contains("titles: (1.00, 1.00, 1.00, 0.00) (1.00, 1.00, 1.00, 0.00)", Game.Step("50*"));
    }

    [Fact]
    public void TitleMenuLoadsTheLevelOnEscOrCampaignAndExitQuits()
    {
        Game.Start("title");
        Assert.StartsWith("level", Game.Step("Esc"));
        Game.Start("title");
        Assert.StartsWith("level", Game.Step("click:campaign"));
        Game.Start("title");
        Game.Step("click:exit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void PlayerMovesAlongItsHeadingTurnsAndPitchesWithinSixtyDegrees()
    {
        Level();
        // Yaw 90 after 50 frames means 1.8 degrees a frame at axis 1. Then 10 frames forward and
        // 10 left, at 0.1 a frame, end at x 1, z 1.
        Game.Step("50*Mouse X=1");
        Game.Step("10*Vertical=1");
        Game.Step("10*Horizontal=-1");
        Assert.Contains("pos (1.00, 1.00, 1.00) yaw 90", Game.Step(""));
        Assert.Contains("yaw 180", Game.Step("50*Horizontal2=1"));
        Game.Step("100*Mouse Y=1");
        Assert.Contains("pitch -30.0", Game.Step("50*Vertical2=-1"));
    }

    [Fact]
    public void PlayerFallsOntoTheGroundAndJumpsOnlyFromIt()
    {
        Game.Start("level");
        Assert.Contains("pos (0.00, 1.00, 0.00) yaw 0 pitch 0.0 grounded | cam (0.00, 0.50, 0.00) gun (0.40, -0.30, 0.80)", Game.Step("20*"));
        Game.Step("Jump");
        Assert.Matches(@"pos \(0\.00, 2\.\d\d, 0\.00\) .* airborne \| cam \(0\.00, 0\.50, 0\.00\) gun \(0\.40, -0\.20, 0\.80\)", Game.Step("25*"));
        Game.Step("Jump");
        Assert.Contains("pos (0.00, 1.00, 0.00) yaw 0 pitch 0.0 grounded", Game.Step("30*"));
        Assert.Contains("gun (0.40, -0.30, 0.80)", Game.Step("25*"));
        Game.Step("40*Vertical=1");
        Game.Step("Jump");
        // Forty frames forward carry the player to z 4, across the seam at z 2 onto the other
        // slab, where jumping still works.
        Assert.Contains("pos (0.00, 2.", Game.Step("25*"));
    }

    [Fact]
    public void BoxesLookedAtAreNamedAndTakenByInteractOrByWalkingIntoThem()
    {
        Level();
        // At yaw 90 the view meets the ammo box at x 3, and taking it raises ammo from 4 to 14.
        Assert.Contains("Item: Ammo Box, 10 Rounds", Game.Step("50*Mouse X=1"));
        Assert.Contains("Ammo: 14 | no item", Game.Step("Interact"));
        // 100 frames at -1 turn the yaw to -90, facing the health box at x -3. Walking into it
        // raises health from 10 to 15, and both boxes are then gone.
        Assert.Contains("Item: Medicine Kit, Heals: 5 Health", Game.Step("100*Mouse X=-1"));
        var walked = Game.Step("25*Vertical=1");
        Assert.Contains("Health: 15", walked);
        Assert.Contains("left: door, enemy |", walked);
    }

    [Fact]
    public void ShotsSpendRoundsReloadAndDestroyTheDoorAndTheEnemy()
    {
        Level();
        Game.Step("50*Mouse X=1");
        Assert.Contains("bar (0.98, 0.02, 0.00, 1.00) | left: door, enemy, ammo box, health box | smoke 1 | sounds: gun shot", Game.Step("Fire1"));
        Assert.Matches(@"Ammo: 3 .* bar \(0\.00, 1\.00, 0\.00, 1\.00\) .* smoke 1$", Game.Step("50*"));
        Assert.Contains("smoke 1", Game.Step("120*"));
        Assert.Contains("smoke 0", Game.Step("5*"));
        Game.Step("50*Mouse X=-1");
        // ControllerFire1 is set as an axis of 1 and fires as Fire1 does.
        Assert.Contains("left: enemy, ammo box", Game.Step("ControllerFire1=1"));
        Game.Step("55*");
        Assert.Contains("left: enemy, ammo box", Game.Step("Fire1"));
        Game.Step("55*");
        Assert.Contains("left: ammo box", Game.Step("ControllerFire1=1"));
        Game.Step("55*");
        // This fifth shot finds all four rounds spent and gives the click sound.
        Assert.Matches("Ammo: 0 .* sounds: gun click", Game.Step("Fire1"));
    }

    [Fact]
    public void AimingAndLeaningEaseTheCameraAndGunAndHideTheReticle()
    {
        Level();
        Assert.Contains("cam (0.00, 0.50, 0.30) gun (0.00, -0.20, 0.60) | reticle off", Game.Step("25*Fire2"));
        Assert.Contains("cam (0.00, 0.50, 0.00) gun (0.40, -0.30, 0.80) | reticle on", Game.Step("25*"));
        Assert.Contains("cam (1.00, 0.50, 0.00)", Game.Step("25*LeanRight"));
        Assert.Contains("cam (0.00, 0.50, 0.00)", Game.Step("25*"));
        Assert.Contains("cam (-1.50, 0.00, 0.30) gun (0.00, -0.20, 0.60) | reticle off", Game.Step("40*LeanLeft,ControllerFire2=1"));
    }

    [Fact]
    public void EnemyShootsThePlayerInSightThenClicksUntilReloaded()
    {
        Level();
        Assert.DoesNotContain("sounds", Game.Step("50*"));
        Assert.Contains("smoke 2 | sounds: gun shot, enemy shot", Game.Step("Fire1"));
        // One enemy click per frame, so 45 frames give x45.
        Assert.Matches("Health: 9 .* sounds: enemy click x45$", Game.Step("45*"));
        Assert.Matches("Health: 8 .* enemy shot", Game.Step("10*"));
    }

    [Fact]
    public void CaptureZoneCountsUpOncePerTwoSecondsAfterThePlayerWalksIn()
    {
        Level();
        // Backing up at 0.1 a frame, 30 frames bring the player to z -3, whose box spans -3.5 to
        // -2.5 and misses the zone's -7.5 to -4.5. Twenty more reach z -5, inside the zone.
        Assert.Contains("capture 0 |", Game.Step("30*Vertical=-1"));
        Game.Step("20*Vertical=-1");
        // 200 frames, or 4 s inside, give 2 counts, and 100 more give the third; after walking out
        // the count stays at 3.
        Assert.Contains("capture 2 |", Game.Step("200*"));
        Assert.Contains("capture 3 |", Game.Step("100*"));
        Game.Step("50*Vertical=1");
        Assert.Contains("capture 3 |", Game.Step("200*"));
    }

    [Fact]
    public void CameraClampTurnsAViewPitchedPastItsRangesBackInTheSameFrame()
    {
        Level();
        // The view is pitched up past UpperRange 50 and turned back within the same frame, so the
        // line shows 49.9.
        Assert.Contains("pitch 49.9", Game.Step("100*Mouse Y=1,Mouse X=1"));
        Assert.Contains("pitch -49.9", Game.Step("200*Mouse Y=-1"));
    }
}
