/*
 * Plays the game from text commands by stepping the Engine frame by frame and sending it what a
 * player, the physics or the framework's windows would. Start registers the scene, loads the
 * startup scene and steps one frame, and it must run before any Do. Do splits a command into a
 * verb and an argument and maps the verb to a window button press, a pointer event, a collision or
 * trigger between the ball and a scene object, or a wait, then steps one more frame. Each branch
 * gives a reason string on failure and null on success, checking the ball, the shown basket or the
 * open window first. Status reads score, timer, effects and ball back from the scene as one line.
 */
using System;
using System.Globalization;
using System.Linq;
using H.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace H.Games.Bouncy.Example
{
    /// <summary>
    /// Runs the frames and turns a command into what a player, the physics engine or the framework's windows would send.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// One 60 Hz frame of about 0.0167 s; Wait(1) steps round(60) = 60 such frames.
        /// </summary>
        public const float Frame = 1f / 60f;

        // The time the ball takes to reach the basket that it falls through.
        private const float Flight = 0.5f;

        public Player(BouncyScene scene)
        {
            Scene = scene;
        }

        public BouncyScene Scene { get; }

        /// <summary>
        /// Contacts and shots are sent only while the ball is active, moved by physics (Dynamic)
        /// and not behind an open window.
        /// </summary>
        private bool BallInPlay => Scene.Ball.activeInHierarchy && Scene.BallBody.bodyType == RigidbodyType2D.Dynamic && HCommon.Windows.Current == null;

        /// <summary>Loads the startup scene and runs its first frame.</summary>
        public void Start()
        {
            Scene.Register();
            HCommon.Scenes.LoadStartupScene();
            // Step loads any scene left pending and sends Start to behaviours that have not had it
            // yet.
            Engine.Step(Frame);
        }

        /// <summary>Carries out one command, then the rest of its frame. Returns why it makes no sense now, or null.</summary>
        public string Do(string command)
        {
            // Empty entries are dropped, so "wait   1.5" gives the words wait and 1.5; the
            // argument rejoins the rest, so "dev Add Stars" gives "Add Stars". A blank command has
            // no first word and falls to the unknown branch.
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var argument = string.Join(" ", words.Skip(1));
            var error = words.FirstOrDefault() switch
            {
                "play" => Window(HCommon.Windows.PressPlay(), "the start window is not open"),
                "tap" => Tap(),
                "wait" => Wait(argument),
                "shoot" => Shoot(),
                "board" => HitBasket<BoardController>(),
                "rim" => HitBasket<RingController>(),
                "floor" => BallInPlay ? Send(() => Engine.Collide(Scene.Floor, Scene.Ball)) : "the ball is not in play",
                "wall" => BallInPlay ? Send(() => Engine.Trigger(Scene.Bounds, Scene.Ball)) : "the ball is not in play",
                "out" => BallInPlay ? Send(() => Engine.Trigger(Scene.ResetTrigger, Scene.Ball)) : "the ball is not in play",
                "star" => Star(),
                "pause" => Window(HCommon.Windows.PressPause(), "the game is not being played"),
                "resume" => Window(HCommon.Windows.PressResume(), "the pause window is not open"),
                "continue" => Window(HCommon.Windows.PressContinue(), "the lose window is not open"),
                "restart" => Window(HCommon.Windows.PressRestart(), "the lose window is not open"),
                "select" => Select(words),
                "shop" => Send(Scene.GetStars.onClick.Invoke),
                "dev" => Window(HCommon.Development.PressButton(argument), "no such development button: " + argument),
                "background" => Send(() => Engine.ApplicationPause(true)),
                "foreground" => Send(() => Engine.ApplicationPause(false)),
                _ => "unknown command: " + command
            };
            // The frame is stepped even when the command failed, so every command advances time by
            // one frame.
            Engine.Step(Frame);
            return error;
        }

        /// <summary>One line read from the scene.</summary>
        public string Status()
        {
            var timer = Scene.Timer;
            var ball = Scene.Ball.transform.position;
            // The time left is read back from the bar: a fill of 0.5 with TimeToScore 4 shows
            // 2.00, and "-" when no countdown runs.
            var left = timer.IsCountingDown() ? Number(Scene.TimeBar.fillAmount * timer.TimeToScore) : "-";
            return $"score {HCommon.GameplayInterface.Score} | best {Scene.BestScore.text} | stars {Scene.Stars.text} | shot {Text(Scene.ShotMessage.text)} | " +
                   $"combo {Text(Scene.ComboMessage.text)} | timer {left}/{Number(timer.TimeToScore)} | " +
                   $"fire {(Scene.Glow.activeSelf ? "on" : "off")} | fireworks {(Scene.Fireworks.activeSelf ? "on" : "off")} | " +
                   $"ball {Scene.BallRenderer.sprite?.name} at {Number(ball.x)},{Number(ball.y)} | background {Scene.Background.sharedMaterial?.name}";
        }

        public void Wait(float seconds)
        {
            // The count is rounded: 0.5 s gives 30 frames, 0.01 s gives 0.6, so 1 frame, and 0.008
            // s gives 0.48, so none.
            for (var i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
        }

        /// <summary>
        /// An empty text shows as "-" so that no field of the status line is blank.
        /// </summary>
        private static string Text(string text) => text == "" ? "-" : text;

        /// <summary>
        /// Invariant culture keeps a point as the decimal separator in any locale: 1.5 gives 1.50.
        /// </summary>
        private static string Number(float number) => number.ToString("0.00", CultureInfo.InvariantCulture);

        private static string Send(Action action)
        {
            action();
            return null;
        }

        private static string Window(bool pressed, string error) => pressed ? null : error;

        private string Tap() => HCommon.Windows.Current == null
            ? Send(() => Scene.TouchSurface.OnPointerDown(new PointerEventData()))
            : $"the {HCommon.Windows.Current} window covers the screen";

        private string Wait(string seconds)
        {
            // A bare "wait" has an empty argument, fails the parse and gets the usage message, as
            // does a negative time.
            if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out var time) || time < 0) return "wait takes seconds, e.g. wait 1.5";
            Wait(time);
            return null;
        }

        /// <summary>
        /// The basket whose trigger object is active counts as shown; null when none is.
        /// </summary>
        private static BasketBehaviours ShownBasket() => Object.FindObjectsOfType<BasketBehaviours>().FirstOrDefault(b => b.trigger.activeSelf);

        // The ball falls through the shown basket: it enters the top score trigger, then the bottom one.
        private string Shoot()
        {
            if (!BallInPlay) return "the ball is not in play";
            // After the 0.5 s flight (30 frames) the ball may have left play, so both the basket
            // and the ball are checked again.
            Wait(Flight);
            var basket = ShownBasket();
            if (!basket || !BallInPlay) return "no basket is shown";
            // Top trigger first, so the ball passes through the basket from above.
            var triggers = basket.GetComponentsInChildren<ScoreTrigger>().OrderByDescending(t => t.transform.position.y).ToList();
            // The vertical speed is made downward and the horizontal one kept: a velocity of (2,
            // 3) becomes (2, -3).
            Scene.BallBody.velocity = new Vector2(Scene.BallBody.velocity.x, -Mathf.Abs(Scene.BallBody.velocity.y));
            foreach (var trigger in triggers)
            {
                Scene.Ball.transform.position = trigger.transform.position;
                Engine.Trigger(trigger.gameObject, Scene.Ball);
                // A frame runs between two triggers but not after the last, since Do steps that
                // frame itself.
                if (trigger != triggers.Last()) Engine.Step(Frame);
            }
            return null;
        }

        private string HitBasket<T>() where T : Component
        {
            var basket = ShownBasket();
            // The basket is checked first, so with neither a basket nor the ball in play the
            // message is about the basket.
            if (!basket || !BallInPlay) return !basket ? "no basket is shown" : "the ball is not in play";
            return Send(() => Engine.Collide(basket.GetComponentsInChildren<T>()[0].gameObject, Scene.Ball));
        }

        private string Star()
        {
            var star = Object.FindObjectsOfType<CoinBehaviour>().FirstOrDefault();
            if (!star) return "no star is on the screen";
            return BallInPlay ? Send(() => Engine.Trigger(star.gameObject, Scene.Ball)) : "the ball is not in play";
        }

        private string Select(string[] words)
        {
            var count = words.Length == 3 && words[1] == BasketSaveData.ballCategoryName ? BouncyScene.Skins
                : words.Length == 3 && words[1] == BasketSaveData.bgCategoryName ? BouncyScene.Backgrounds : 0;
            // Three words with a known category are needed, and the id must lie from 1 to that
            // category's count; the framework gets the id as typed.
            if (count == 0 || !int.TryParse(words[2], out var id) || id < 1 || id > count) return $"select takes Ball 1-{BouncyScene.Skins} or Background 1-{BouncyScene.Backgrounds}";
            return Window(HCommon.Windows.PressVanityItem(words[1], words[2]), "the items are chosen on the start window");
        }
    }
}
