/*
 * Shows a gold or silver flower sprite on a level button, based on the player's stored result for
 * that button's levelIndex, and refreshes it on Start and on UnlockAllCheat.
 */
using UnityEngine;

[RequireComponent(typeof(MapLevelButton))]
public class MapLevelButtonVisage : MonoBehaviour 
{
    private MapLevelButton button;

    //Using UISprite for flower
    public UISprite flower;

    public string goldSpriteName;
    public string silverSpriteName;
    public bool flowerOnNonPlayedLvls = true;

    private MapLevelButton Button
    {
        get
        {
            if (button == null)
            {
                button = GetComponent<MapLevelButton>();
            }

            return button;
        }
    }
	
	void Start ()
    {
        RefreshVisage();
	}

    void UnlockAllCheat()
    {
        RefreshVisage();
    }

    void RefreshVisage()
    {
        RefreshStar(Player.Instance.GetLevelResult(Button.levelIndex));
    }

    void RefreshStar(LevelResult result)
    {
        // With flowerOnNonPlayedLvls false, unfinished levels hide the flower. Otherwise every
        // result whose Star is not GOLD, including unplayed ones, shows silverSpriteName.
        if (!flowerOnNonPlayedLvls && !result.Finished)
        {
            flower.enabled = false;
            return;
        }

        flower.enabled = true;

		flower.spriteName = result.Star == LEVEL_STAR.GOLD ? goldSpriteName : silverSpriteName;
    }
}
