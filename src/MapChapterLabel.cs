/*
 * Shows the localized title of the chapter that holds the selected map level on a sibling UILabel.
 * It posts ChapterChanged when a later selection falls in a different chapter. The first refresh
 * waits one frame, and each MapLevelButtonSelected notification after that triggers another.
 */
using System;
using UnityEngine;
using System.Collections;

public class MapChapterLabel : MonoBehaviour 
{
	private UILabel label;

	public string chapter1_titleKey = "chapter1_title";
	public string chapter2_titleKey = "chapter2_title";
	public string chapter3_titleKey = "chapter3_title";
	public string chapter4_titleKey = "chapter4_title";

    // The index of the first lvl of chapter 2
	public int firstCh2Level = 11;
    
    // The index of the first lvl of chapter 3
	public int firstCh3Level = 21;

    // The index of the first lvl of chapter 4
	public int firstCh4Level = 31;

    // The last key used as chapter's title
    private string lastKey = string.Empty;

	private UILabel Label 
	{
		get
		{
			if(label == null)
			{
				label = GetComponent<UILabel>();
			}

			return label;
		}
	}
	
	private IEnumerator Start() 
	{
		// Waiting one frame lets the Start methods of other scene objects run first, including
		// MapLevelButton's, which sets MapManager's selected button that Refresh reads.
		yield return null;

		Refresh();

		NotificationCenter.DefaultCenter.AddObserver(gameObject, "MapLevelButtonSelected");
	}

	void MapLevelButtonSelected()
	{
		Refresh();
	}

	private void Refresh()
	{
		string key = GetChapterTitleKey(MapManager.Instance.SelectedMapLevelButton.levelIndex);
		Languages.Instance.SimpleLocalization(Label, key);

        // An empty lastKey marks the first refresh, so no ChapterChanged is posted then; after
        // that it is posted only when the key differs from the previous one.
        if (!string.IsNullOrEmpty(lastKey) && !lastKey.Equals(key))
        {
            NotificationCenter.DefaultCenter.PostNotification(NotificationCenter.Notification.Create(gameObject, "ChapterChanged"));
        }
        
        lastKey = key;
    }

	/// <summary>
	/// Thresholds are tested in ascending order and each match overwrites the previous one. With
	/// the defaults, levelIndex 25 passes 11 and 21 but not 31, giving chapter3_titleKey; any index
	/// below 11, including 0 or negatives, keeps chapter1_titleKey.
	/// </summary>
	private string GetChapterTitleKey(int levelIndex)
	{
		string retVal = chapter1_titleKey;
		if (levelIndex >= firstCh2Level)
		{
			retVal = chapter2_titleKey;
		}

		if (levelIndex >= firstCh3Level)
		{
			retVal = chapter3_titleKey;
		}

		if (levelIndex >= firstCh4Level)
		{
			retVal = chapter4_titleKey;
		}

		return retVal;
	}
}
