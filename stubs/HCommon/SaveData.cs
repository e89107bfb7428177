// Replaces the maker's H.Common framework (not its code): save data, config and the framework's small types.
using System.Collections.Generic;
using System.Linq;
using H.Framework.Config;
using UnityEngine;

namespace H.Common
{
    public class AbstractSaveData : ScriptableObject
    {
        public virtual bool IsLocal => true;

        public virtual void MergeSave(AbstractSaveData mergeWith)
        {
        }
    }

    public class GameSaveData : AbstractSaveData
    {
        public long bestScore;
        public long gamesPlayed;

        public int GetBestScore() => (int)bestScore;

        public void SetBestScore(long score, bool changedDuringGameplay) => bestScore = score;

        public long GetGamesPlayed() => gamesPlayed;

        public void AddGamesPlayed(bool save)
        {
            gamesPlayed++;
            if (save) HCommon.Save.SaveGame(this, false);
        }

        public virtual Dictionary<string, List<string>> GetSelectedVanityItems() => new Dictionary<string, List<string>>();
    }

    public class StatisticsSaveData : AbstractSaveData
    {
        public Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void IncrementEventParam(string name) => parameters[name] = parameters.GetValueOrDefault(name) + 1;

        public void AddEventParam(string name, int value) => parameters[name] = value;

        public object GetParamIfExist(string name) => parameters.TryGetValue(name, out var value) ? value : null;

        public Dictionary<string, object> BuildParametersDictionary() => parameters.ToDictionary(p => p.Key, p => (object)p.Value);

        public void SaveLocally() => HCommon.Save.SaveGame(this, false);
    }

    public class PauseState
    {
        public bool isGamePaused;
    }

    public class GameConfig : ScriptableObject
    {
        public Font Font;
        public AbstractConfig CustomConfig;
    }
}

namespace H.Framework.Config
{
    public class AbstractConfig : ScriptableObject
    {
    }
}

namespace H.Framework.PlayerSave
{
    public class PlayerGameWalletSave : H.Common.AbstractSaveData
    {
        public long GameCurrency;
    }
}

namespace H.Framework.Utils
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T GetInstance()
        {
            if (!instance) instance = Object.FindObjectOfType<T>();
            return instance;
        }
    }
}
