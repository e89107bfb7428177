// Replaces the maker's H.Common framework (not its code): game flow, windows, saves, stars wallet, config, audio,
// score display, analytics, leaderboards, development console and scenes, with only the members the game calls.
// Windows, analytics, leaderboard and saves print one line each; the host presses the windows' buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using H.Common.Analytics;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace H.Common
{
    public static class HCommon
    {
        public static class Game
        {
            public static event Action OnGameStarted;
            public static event Action OnGameEnded;
            public static event Action<PauseState> OnGamePaused;
            public static event Action OnGameplayStart;
            public static event Action OnGameplayEnd;
            public static event Action OnGameRestart;
            public static event Action OnGameContinue;

            public static void GameStart() => OnGameStarted?.Invoke();

            public static void GameEnded() => OnGameEnded?.Invoke();

            public static void GameLost() => Windows.Open("lose");

            internal static void Paused(bool paused) => OnGamePaused?.Invoke(new PauseState { isGamePaused = paused });

            internal static void GameplayStart() => OnGameplayStart?.Invoke();

            internal static void Continue() => OnGameContinue?.Invoke();

            internal static void Restart()
            {
                OnGameplayEnd?.Invoke();
                OnGameRestart?.Invoke();
            }
        }

        public static class Windows
        {
            public static event Action<string, string> OnVanityItemButtonClick;

            /// <summary>The window that covers the game ("start", "pause", "lose"), null during gameplay.</summary>
            public static string Current { get; private set; }

            internal static void Open(string window, string contents = "")
            {
                if (window != "shop") Current = window;
                Console.WriteLine($"window: {window}{contents}");
            }

            public static void OpenPause() => Open("pause");

            public static void OpenInGameShop()
            {
                var items = Save.gameSave?.GetSelectedVanityItems() ?? new Dictionary<string, List<string>>();
                Open("shop", string.Concat(items.Select(i => $" | {i.Key} {string.Join(",", i.Value)}")));
            }

            // The buttons of the framework's windows, pressed by the host. Each says whether it was there to press.
            public static bool PressPlay() => Press("start", null, Game.GameplayStart);

            public static bool PressPause() => Press(null, null, () => Game.Paused(true));

            public static bool PressResume() => Press("pause", null, () => Game.Paused(false));

            public static bool PressContinue() => Press("lose", null, Game.Continue);

            public static bool PressRestart() => Press("lose", "start", Game.Restart);

            public static bool PressVanityItem(string category, string id) =>
                Press("start", "start", () => OnVanityItemButtonClick?.Invoke(category, id));

            private static bool Press(string window, string next, Action action)
            {
                if (Current != window) return false;
                Current = next;
                action();
                return true;
            }
        }

        public static class Save
        {
            public static event Action<AbstractSaveData> OnSaveFinished;

            private static readonly Dictionary<Type, AbstractSaveData> saves = new Dictionary<Type, AbstractSaveData>();
            private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
            private static string loadedFrom;
            internal static GameSaveData gameSave;

            /// <summary>The folder of saves: HCOMMON_SAVE_DIR, else the user's local application data.</summary>
            private static string Folder => Environment.GetEnvironmentVariable("HCOMMON_SAVE_DIR") is string dir && dir != ""
                ? dir
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bouncy");

            private static T Load<T>() where T : AbstractSaveData, new()
            {
                if (loadedFrom != Folder)
                {
                    saves.Clear();
                    gameSave = null;
                    loadedFrom = Folder;
                }
                if (saves.TryGetValue(typeof(T), out var loaded)) return (T)loaded;
                var path = Path.Combine(Folder, typeof(T).Name + ".json");
                var save = File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), json) : ScriptableObject.CreateInstance<T>();
                saves[typeof(T)] = save;
                return save;
            }

            public static T GetGameSave<T>() where T : GameSaveData, new() => (T)(gameSave = Load<T>());

            public static PlayerGameWalletSave GetGameWallet() => Load<PlayerGameWalletSave>();

            public static StatisticsSaveData GetGameStatisticsSaveData() => Load<StatisticsSaveData>();

            public static void SaveGame<T>(T save, bool toCloud) where T : AbstractSaveData
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Path.Combine(Folder, save.GetType().Name + ".json"), JsonSerializer.Serialize(save, save.GetType(), json));
                Console.WriteLine("save: " + save.GetType().Name);
                OnSaveFinished?.Invoke(save);
            }
        }

        public static class Shop
        {
            public static event Action<long> OnSoftCurrencyUpdate;

            public static long GetSoftCurrency() => Save.GetGameWallet().GameCurrency;

            public static bool TryAddSoftCurrency(int amount) => Change(amount);

            public static bool TryRemoveSoftCurrency(int amount) => Change(-amount);

            private static bool Change(long amount)
            {
                var wallet = Save.GetGameWallet();
                if (wallet.GameCurrency + amount < 0) return false;
                wallet.GameCurrency += amount;
                Save.SaveGame(wallet, false);
                OnSoftCurrencyUpdate?.Invoke(wallet.GameCurrency);
                return true;
            }
        }

        public static class Config
        {
            private static GameConfig gameConfig;

            /// <summary>The host's part: the game's config asset.</summary>
            public static void SetGameConfig(GameConfig config) => gameConfig = config;

            public static GameConfig GetGameConfig() => gameConfig;
        }

        public static class Audio
        {
            private static AudioSource music;

            public static AudioSource PlayMusic(AudioClip clip)
            {
                if (!music)
                {
                    var go = new GameObject("Music");
                    Object.DontDestroyOnLoad(go);
                    music = go.AddComponent<AudioSource>();
                }
                music.clip = clip;
                music.Play();
                return music;
            }

            public static void StopMusic()
            {
                if (music) music.Stop();
            }
        }

        public static class GameplayInterface
        {
            /// <summary>The score that the framework's score display shows.</summary>
            public static int Score { get; private set; }

            public static void Create(Font font) => Score = 0;

            public static void UpdateScore(int score) => Score = score;
        }

        public static class Analytics
        {
            internal static BaseAnalyticsController controller;

            // The analytics services are not rebuilt: each event is printed on one line.
            public static void LogCustomEvent(CustomEventData eventData)
            {
                if (controller) controller.AddParametersTo(ref eventData);
                var parameters = eventData.AdditionalParameters.Select(p => $" {p.Key}={p.Value}");
                Console.WriteLine($"analytics: {eventData.Name} [{eventData.Category}]{string.Concat(parameters)} -> {eventData.Target}");
            }
        }

        public static class Leaderboards
        {
            // The sign-in and leaderboard service is not rebuilt: the score sent is printed.
            public static void SetScoreDefault(long score) => Console.WriteLine($"leaderboard: score {score}");
        }

        public static class Development
        {
            private static readonly Dictionary<string, UnityAction> buttons = new Dictionary<string, UnityAction>();

            public static void AddDevelopmentButton(string label, UnityAction action) => buttons[label] = action;

            /// <summary>The host presses a button of the development console by its label.</summary>
            public static bool PressButton(string label)
            {
                if (!buttons.TryGetValue(label, out var action)) return false;
                action();
                return true;
            }
        }

        public static class Scenes
        {
            public static void LoadStartupScene()
            {
                Windows.Open("start");
                SceneManager.LoadScene(0);
            }
        }
    }
}
