/*
 * These tests check the rules under the jobs in JobTests: event delivery, shot messages, how
 * combos add points, the two-trigger basket check, how the shot time shrinks and the buzzer, frame
 * animations, vanity selections, the wallet and the fireworks. They mostly drive the game through
 * GameTest's commands. Some call the controllers, the save data or Engine.Trigger directly, to set
 * up cases that the commands cannot reach.
 */
using System.Collections.Generic;
using System.Linq;
using H.Games.Bouncy;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Bouncy.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests : GameTest
    {
        private static int Points => PointsController.Instance.CurrentPoints;

        [Fact]
        public void EventManagerDeliversAnEventUntilItsListenerStops()
        {
            var calls = 0;
            UnityAction listener = () => calls++;
            // A listener that has been stopped gets no later events, so only the first trigger is
            // counted.
            EventManager.StartListening("Test", listener);
            EventManager.TriggerEvent("Test");
            EventManager.StopListening("Test", listener);
            EventManager.TriggerEvent("Test");
            Assert.Equal(1, calls);
        }

        [Fact]
        public void ShotMessagesFollowTheBoardBuzzerHighAndTouchedRules()
        {
            Do("play", "shoot");
            Assert.Equal("CLEAR SHOT!", Scene.ShotMessage.text);
            Do("board", "shoot");
            Assert.Equal("OFF THE BOARD!", Scene.ShotMessage.text);
            Do("tap");
            // Shooting after 70% of the shot time has passed counts as a buzzer beater.
            Player.Wait(Scene.Timer.TimeToScore * 0.7f);
            Do("shoot");
            Assert.Equal("BUZZER BEATER!", Scene.ShotMessage.text);
            // Putting the ball high and still before the basket makes the shot count as a high
            // shot.
            Scene.Ball.transform.position = new Vector3(0, 6, 0);
            Scene.BallBody.velocity = new Vector2(0, 0);
            Do("shoot");
            Assert.Equal("HIGH SHOT!", Scene.ShotMessage.text);
            // Each of the four special shots so far raised the combo by one. After a floor touch,
            // even a high shot leaves it at 0.
            Assert.Equal(4, Combo);
            Do("floor", "shoot");
            Assert.Equal("HIGH SHOT!", Scene.ShotMessage.text);
            Assert.Equal(0, Combo);
        }

        [Fact]
        public void EachBasketAddsItsComboAndTheFireShotStopsTheAura()
        {
            Do("play", "shoot");
            // Each basket adds the current combo: 1, then 2 (total 3), then 3 (total 6). The aura
            // shows at combo 2 and gives way to the glow and flame sound at 3. After a floor touch
            // the basket adds 1 (total 7).
            Assert.Equal(1, Points);
            Assert.False(Scene.Aura.activeSelf);
            Do("shoot");
            Assert.Equal(3, Points);
            Assert.True(Scene.Aura.activeSelf);
            Do("shoot");
            Assert.Equal(6, Points);
            Assert.False(Scene.Aura.activeSelf);
            Assert.True(Scene.Glow.activeSelf);
            Assert.True(Scene.Sounds["flameOn"].isPlaying);
            Do("floor", "shoot");
            Assert.Equal(7, Points);
            Assert.False(Scene.Glow.activeSelf);
        }

        [Fact]
        public void ABasketScoresOnlyWhenTheFallingBallPassesTopThenBottomWithinTwoSeconds()
        {
            Do("play", "wait 0.5");
            // Sorting by falling height puts the top trigger first and the bottom trigger second.
            var triggers = ShownBaskets[0].GetComponentsInChildren<ScoreTrigger>().OrderByDescending(t => t.transform.position.y).ToArray();
            void Enter(ScoreTrigger trigger, float velocity = -5f)
            {
                // Setting the velocity first lets the trigger see whether the ball is falling. The
                // default of -5 is falling.
                Scene.BallBody.velocity = new Vector2(0, velocity);
                Engine.Trigger(trigger.gameObject, Scene.Ball);
            }

            // A bottom entry before a top entry cannot score. The top entry is then followed by a
            // bottom entry 2.1 seconds later, which is too late.
            Enter(triggers[1]);
            Player.Wait(0.1f);
            Enter(triggers[0]);
            Player.Wait(2.1f);
            Enter(triggers[1]);
            Player.Wait(0.1f);
            Assert.Equal(0, Points);
            Enter(triggers[0]);
            // The bottom entry while rising at 10 is ignored. The falling bottom entry right after
            // pairs with the earlier top entry and scores the single point.
            Enter(triggers[1], 10f);
            Player.Wait(0.1f);
            Assert.Equal(0, Points);
            Enter(triggers[1]);
            Enter(triggers[0]);
            Player.Wait(0.1f);
            Assert.Equal(1, Points);
        }

        [Fact]
        public void TheShotTimeShrinksTowardItsFloorTheBuzzerSoundsOnceAndContinueRefillsTheBar()
        {
            var buzzers = 0;
            Do("play");
            EventManager.StartListening("Buzzer", () => buzzers++);
            // The floor comes from the stub's fixed screen size: 1.75 + 0.5 × 1080 / 1920 =
            // 2.03125.
            var floor = 1.75f + 0.5f * 1080 / 1920;
            var times = new List<float>();
            for (var i = 0; i < 30; i++)
            {
                Do("shoot");
                times.Add(Scene.Timer.TimeToScore);
            }
            Assert.Equal(6f, times[0]);
            // Each basket moves the shot time 5% of the way toward the floor: 6 + (2.03125 - 6) ×
            // 0.05 ≈ 5.8016.
            Assert.Equal(6f + (floor - 6f) * 0.05f, times[1], 4);
            // Each time must be at least 0.001 below the one before and never below the floor.
            Assert.All(times.Zip(times.Skip(1)), pair => Assert.InRange(pair.Second, floor, pair.First - 0.001f));
            Assert.Equal(0, buzzers);
            // The buzzer has not sounded before this wait, and by 90% of the shot time it has
            // sounded once. Waiting past the shot time leaves the bar empty.
            Player.Wait(times.Last() * 0.8f);
            Player.Wait(times.Last() * 0.1f);
            Assert.Equal(1, buzzers);
            Player.Wait(times.Last() * 0.2f);
            Assert.Equal(0f, Scene.TimeBar.fillAmount);
            // Continue refills the bar and clears the buzzer status. The next basket shrinks the
            // time further instead of restarting at 6.
            Do("continue");
            Assert.Equal(1f, Scene.TimeBar.fillAmount);
            Assert.False(ComboPointsController.Instance.BuzzerStatus());
            Do("shoot");
            Assert.True(Scene.Timer.TimeToScore < times.Last());
        }

        [Fact]
        public void AFrameAnimationGivenFewerFramesStartsOverAtTheFirst()
        {
            var lights = GameObject.Find("Game/Court/Lights").GetComponent<FrameAnimation>();
            lights.StartAnimation();
            // The three baskets bring fire, and the short wait lets both animations move on a
            // frame.
            Do("play", "shoot", "shoot", "shoot", "wait 0.05");
            var bottom = GameObject.Find("Game/Court/Bottom").GetComponent<MeshRenderer>();
            Assert.Equal("Lights 2", lights.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("Bottom 1.2", bottom.sharedMaterial.name);
            var sprite = new Sprite();
            // A one-frame list puts the frame index back at the start, so its only sprite, or
            // material below, is shown at once.
            lights.SetUp(new List<Sprite> { sprite });
            Assert.Same(sprite, lights.GetComponent<SpriteRenderer>().sprite);
            var material = new Material();
            bottom.GetComponent<FrameAnimationMaterial>().SetUp(new List<Material> { material });
            Assert.Same(material, bottom.sharedMaterial);
        }

        [Fact]
        public void AnUnknownVanityCategoryChangesNoSelection()
        {
            // An unknown category is ignored, so both known categories keep the single id "1".
            Save.SaveSelectedItem("Hat", "2");
            var items = Save.GetSelectedVanityItems();
            Assert.Equal(new[] { "Ball", "Background" }, items.Keys);
            Assert.All(items.Values, ids => Assert.Equal("1", Assert.Single(ids)));
        }

        [Fact]
        public void TheWalletRefusesToGoBelowZero()
        {
            // Removing from an empty wallet fails. Adding 2 and then removing 2 succeeds, after
            // which it is empty again, and the shown star count stays at 0.
            Assert.False(PlayerSaveController.Instance.RemoveCurrency(1));
            Assert.True(PlayerSaveController.Instance.AddCurrency(2));
            Assert.True(PlayerSaveController.Instance.RemoveCurrency(2));
            Assert.False(PlayerSaveController.Instance.RemoveCurrency(1));
            Assert.Equal("0", Scene.Stars.text);
        }

        [Fact]
        public void FireworksStartOnlyOnceAGame()
        {
            Do("play", "shoot", "shoot", "shoot", "shoot");
            Assert.True(Scene.Fireworks.activeSelf);
            // The fireworks are switched off by hand. The fifth basket raises the best score to
            // 15, yet they stay off because they start only once a game.
            Scene.Fireworks.SetActive(false);
            Do("shoot");
            Assert.Equal("15", Scene.BestScore.text);
            Assert.False(Scene.Fireworks.activeSelf);
            // The highscore trigger is set on the animator only once in the game.
            Assert.Single(GameObject.Find("Canvas/Highscore").GetComponent<Animator>().triggers, "highscore");
        }
    }
}
