/*
 * Save asset that stores the selected ball and background ids as strings and gives them to the
 * vanity system as one-item lists keyed by category name. SaveSelectedItem writes an id to the
 * matching field. MergeSave keeps the higher best score of the two saves.
 */
using System.Collections.Generic;
using UnityEngine;
using H.Common;

namespace H.Games.Bouncy
{
    [CreateAssetMenu(fileName = "BouncySaveData.asset", menuName = "Dorrania/Save/BouncySaveData")]
    public class BasketSaveData : GameSaveData
    {
        public string selectedBallId = "1";
        public string selectedBgId = "1";

        public const string ballCategoryName = "Ball";
        public const string bgCategoryName = "Background";

        /// <summary>
        /// Parses the stored string, so a non-numeric id throws FormatException.
        /// </summary>
        public int GetSelectedBallId => int.Parse(selectedBallId);

        public string GetSelectedBgId => selectedBgId;

        public override Dictionary<string, List<string>> GetSelectedVanityItems()
        {
            var result = new Dictionary<string, List<string>>();
            result.Add(ballCategoryName, new List<string>() {selectedBallId});
            result.Add(bgCategoryName, new List<string>() {selectedBgId});
            return result;
        }

        public void SaveSelectedItem(string category, string id)
        {
            if (category.Equals(ballCategoryName))
            {
                selectedBallId = id;
            }
            else if (category.Equals(bgCategoryName))
            {
                selectedBgId = id;
            }
            else
            {
                // An unknown category is only logged, and neither id changes.
                Debug.LogError("Wrong category: " + category);
            }
        }

        public override void MergeSave(AbstractSaveData mergeWith)
        {
            if(mergeWith == null) return;
            // The cast throws InvalidCastException if mergeWith is another save type.
            var saveData = (BasketSaveData)mergeWith;
            SetBestScore(Mathf.Max(GetBestScore(), saveData.GetBestScore()), false);            
        }
        
        public override bool IsLocal => false;
    }
}
