using System.Diagnostics;
using System.Linq;
using H.Common;
using H.Games.Bouncy;
using H.Games.Bouncy.Example;
using UnityEngine;
using Xunit;

namespace Bouncy.Tests
{
    /// <summary>One test a job of the game, played as a player would.</summary>
    public class JobTests : GameTest
    {
        [Fact]
        public void StartShowsTheBallTheLeftBasketTheScoresAndPlaysMusic()
        {
            // Before play, the ball waits at its spawn point with a static body, so gravity cannot
            // move it, and only the left basket is shown.
            Assert.Equal(new Vector2(2.23f, -4f), (Vector2)Scene.Ball.transform.position);
            Assert.Equal(RigidbodyType2D.Static, Scene.BallBody.bodyType);
            Assert.True(Assert.Single(ShownBaskets).transform.position.x < 0);
            Assert.Equal("0", Scene.BestScore.text);
            Assert.Equal("0", Scene.Stars.text);
            var music = GameObject.Find("Music").GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.Equal("Music", music.clip.name);
        }

        [Fact]
        public void PlayStartsGameplayAndATapMakesTheBallJump()
        {
            Do("play");
            Assert.True(Scene.Sounds["whistle"].isPlaying);
            Assert.Equal(RigidbodyType2D.Dynamic, Scene.BallBody.bodyType);
            // After one second of dynamic play, the ball is falling. The tap then sets an upward
            // speed between 11 and 12 and a sideways speed of 2.5.
            Do("wait 1");
            Assert.True(Scene.BallBody.velocity.y < 0);
            Do("tap");
            Assert.InRange(Scene.BallBody.velocity.y, 11f, 12f);
            Assert.Equal(2.5f, Scene.BallBody.velocity.x);
        }

        [Fact]
        public void EnteringASideBoundMovesTheBallToTheOtherSide()
        {
            Do("play");
            var x = Scene.Ball.transform.position.x;
            Do("wall");
            // The wall moves the ball to about 0.2 minus its old x, allowing 0.1 either way. For
            // example, the start x of 2.23 becomes about -2.03.
            Assert.InRange(Scene.Ball.transform.position.x, 0.2f - x - 0.1f, 0.2f - x + 0.1f);
        }

        [Fact]
        public void ABasketAddsAPointAndShowsTheOtherSidesBasket()
        {
            Do("play", "shoot");
            Assert.Equal(1, HCommon.GameplayInterface.Score);
            Assert.True(Assert.Single(ShownBaskets).transform.position.x > 0);
            // The shot timer only starts after the first basket, which is why the star test below
            // finds no star after six seconds of play without a basket.
            Assert.True(Scene.Timer.IsCountingDown());
        }

        [Fact]
        public void SpecialShotsInARowRaiseTheComboUpToFireAndTheFloorResetsIt()
        {
            Do("play", "shoot", "shoot");
            Assert.Equal("COMBO x2", Scene.ComboMessage.text);
            Assert.False(Scene.Glow.activeSelf);
            Do("shoot", "wait 0.2");
            Assert.True(Scene.Glow.activeSelf);
            Assert.Equal("Ball 1 (fire)", Scene.BallRenderer.sprite.name);
            Do("floor", "shoot");
            Assert.Equal(0, Combo);
            Assert.False(Scene.Glow.activeSelf);
            Assert.Equal("Ball 1", Scene.BallRenderer.sprite.name);
        }

        [Fact]
        public void TheGameEndsWhenTheShotTimerRunsOut()
        {
            Do("play", "shoot");
            Assert.Equal(6f, Scene.Timer.TimeToScore);
            // The first shot time is 6 seconds. After 5.9 seconds no window is open yet, and 0.2
            // more passes the limit.
            Player.Wait(5.9f);
            Assert.Null(HCommon.Windows.Current);
            // This discards what was printed so far, so the next Output holds only what the
            // timeout printed.
            Output();
            Player.Wait(0.2f);
            var output = Output();
            Assert.Contains("leaderboard: score 1", output);
            Assert.Contains("window: lose", output);
            Assert.Empty(Object.FindObjectsOfType<BasketBehaviours>());
            Assert.True(Scene.Sounds["timeout"].isPlaying);
        }

        [Fact]
        public void TheLoseWindowContinuesTheGameOrRestartsIt()
        {
            // Waiting 6.2 seconds exceeds the 6-second shot time, so the lose window opens before
            // continue is given.
            Do("play", "shoot", "wait 6.2", "continue");
            Assert.Null(HCommon.Windows.Current);
            Assert.True(Scene.Ball.activeSelf);
            Assert.Single(ShownBaskets);
            Assert.False(Scene.Timer.IsCountingDown());
            Do("shoot");
            // A total of 2 means the basket after continue added one point, not the two that a
            // second basket in a row adds in RuleTests.
            Assert.Equal(2, PointsController.Instance.CurrentPoints);
            Do("wait 6.2", "restart");
            Assert.Equal("start", HCommon.Windows.Current);
            Assert.Equal(0, PointsController.Instance.CurrentPoints);
            Assert.Equal(RigidbodyType2D.Static, Scene.BallBody.bodyType);
            Assert.True(Assert.Single(ShownBaskets).transform.position.x < 0);
        }

        [Fact]
        public void ABeatenBestScoreIsSavedShownAndPastTenStartsFireworks()
        {
            // Three baskets in a row add 1, 2 and 3, making 6. A fourth adds 4, reaching 10, which
            // is when the fireworks show.
            Do("play", "shoot", "shoot", "shoot");
            Assert.Equal(6, Save.GetBestScore());
            Assert.Equal("6", Scene.BestScore.text);
            Assert.False(Scene.Fireworks.activeSelf);
            Do("shoot");
            Assert.Equal("10", Scene.BestScore.text);
            Assert.True(Scene.Fireworks.activeSelf);
        }

        [Fact]
        public void AStarSpawnsWhileTheTimerRunsAndTouchingItAddsOne()
        {
            // No basket has been made, so the timer is not running and no star has spawned even
            // after six seconds.
            Do("play", "wait 6");
            Assert.Empty(Object.FindObjectsOfType<CoinBehaviour>());
            // 5.1 seconds is inside the 6-second shot time, so the game is still on when the star
            // is touched.
            Do("shoot", "wait 5.1", "star");
            Assert.Equal(1, HCommon.Shop.GetSoftCurrency());
            Assert.Equal("1", Scene.Stars.text);
            Assert.True(Scene.Sounds["collectStar"].isPlaying);
        }

        [Fact]
        public void SelectingABallAndABackgroundChangesThemAndSavesThem()
        {
            Do("select Ball 2", "select Background 2");
            Assert.Equal("Ball 2", Scene.BallRenderer.sprite.name);
            Assert.Equal("Court 2", Scene.Background.sharedMaterial.name);
            Assert.Equal(2, Save.GetSelectedBallId);
            Assert.Equal("2", Save.GetSelectedBgId);
            Do("shop");
            Assert.Contains("window: shop | Ball 2 | Background 2", Output());
        }

        [Fact]
        public void BestScoreStarsAndSelectionAreKeptForTheNextStart()
        {
            // In the first run the game is not lost, because 5.2 seconds is under the shot time.
            // The second run has empty input and only prints the state it loaded, and its second
            // output line is the status line checked here.
            Run("select Ball 2\nselect Background 2\nplay\nshoot\nwait 5.2\nstar\n");
            var status = Run("").Split('\n')[1];
            Assert.Contains("best 1 | stars 1 |", status);
            Assert.EndsWith("ball Ball 2 at 2.23,-4.00 | background Court 2", status.Trim());
        }

        [Fact]
        public void PauseFreezesTimeAndResumeRestoresIt()
        {
            Do("play", "shoot", "pause");
            // Pausing sets the time scale to zero, so two seconds of waiting leave the time bar's
            // fill unchanged until resume gives it back its scale of one.
            Assert.Equal(0f, Time.timeScale);
            var left = Scene.TimeBar.fillAmount;
            Do("wait 2");
            Assert.Equal(left, Scene.TimeBar.fillAmount);
            Do("resume", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Scene.TimeBar.fillAmount < left);
        }

        [Fact]
        public void BasketsAndBrokenCombosAreLogged()
        {
            Do("play", "shoot");
            // Output holds everything printed since the game was built, so this line must come
            // from the first basket.
            Assert.Contains("analytics: basket_hit [gameplay] time=0 value=1 chips=0 games=1 best_score=0 baskets=1 ", Output());
            Do("shoot", "floor", "shoot");
            var output = Output();
            Assert.Contains("basket_hit [gameplay] time=6 value=2 ", output);
            // A floor touch that breaks a combo of 2 logs that value, and the saved max_combo
            // keeps the highest combo seen, which is 2.
            Assert.Contains("analytics: combo [gameplay] value=2 ", output);
            Do("floor", "shoot");
            Assert.Contains("analytics: combo [gameplay] value=0 ", Output());
            Assert.Equal(2, HCommon.Save.GetGameStatisticsSaveData().GetParamIfExist("max_combo"));
        }

        [Fact]
        public void TheDevelopmentConsoleButtonsWork()
        {
            // With ALWAYS COMBO on, the floor touch does not break the combo, so the next basket
            // still brings it to 2.
            Do("play", "dev ALWAYS COMBO", "shoot", "floor", "shoot");
            Assert.Equal(2, Combo);
            Assert.Equal(70, Scene.ShotMessage.fontSize);
            Do("dev Set Fire");
            Assert.True(Scene.Glow.activeSelf);
            // With the timer off, ten seconds after a basket end no game and open no window.
            Do("dev Turn off timer", "shoot", "wait 10");
            Assert.Null(HCommon.Windows.Current);
            Do("dev Restart Level");
            Assert.Equal("start", HCommon.Windows.Current);
            Assert.Equal(0, PointsController.Instance.CurrentPoints);
        }

        [Fact]
        public void TheAppSentToTheBackgroundEndsTheGameAndBackStartsIt()
        {
            Do("background");
            // While the app is in the background the threshold stays at the stub's default of 1.
            // Coming back to the foreground sets it to 5.
            Assert.Equal(1f, Physics2D.velocityThreshold);
            Do("foreground");
            Assert.Equal(5f, Physics2D.velocityThreshold);
            var merged = ScriptableObject.CreateInstance<BasketSaveData>();
            merged.SetBestScore(9, false);
            var other = ScriptableObject.CreateInstance<BasketSaveData>();
            other.SetBestScore(12, false);
            // A merge keeps the higher best score. 9 against 12 gives 12, and a later 3 leaves it
            // at 12.
            merged.MergeSave(other);
            Assert.Equal(12, merged.GetBestScore());
            other.SetBestScore(3, false);
            merged.MergeSave(other);
            Assert.Equal(12, merged.GetBestScore());
        }

        private string Run(string input)
        {
            // This starts the example's own program under dotnet, giving it the test's save folder
            // through the environment.
            var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["HCOMMON_SAVE_DIR"] = SaveFolder;
            using var process = Process.Start(start);
            process.StandardInput.Write(input);
            // Closing standard input ends the command list, so the program reads to the end and
            // exits before its output is read.
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}
