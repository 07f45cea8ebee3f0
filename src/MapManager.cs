/*
 * A scene singleton that holds the map's selection state and gates level loads. Setting
 * SelectedMapLevelButton tweens the arrow to the chosen button and broadcasts
 * MapLevelButtonSelected, which other map components react to. LoadLevel fills
 * MapLoadingLevelInfo, loads the LoadingLevel scene, and then blocks further loads until
 * EnableLevelLoading is called. MoveLeft and MoveRight step the selection by posting
 * SimulateSelectLevel, so the matching MapLevelButton runs its own tap logic.
 */
using UnityEngine;

public class MapManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only by the owning instance; a second MapManager logs
	/// an error and leaves it unchanged.
	/// </summary>
	static private MapManager instance = null;

	private MapLevelButton nextMapLevelButton;
	public Collider salonBuildingCollider;

	public GameObject mapLevelArrow;

	private MapLevelButton selectedMapLevelButton;
	private int simulatedLevelToSelect;

	private bool levelLoadingEnabled = true;

	#region Properties
    static public MapManager Instance
	{
		get
		{
			return instance;
		}
	}

    static public bool Initialized
    {
        get
        {
            return instance != null;
        }
    }

	public MapLevelButton NextMapLevelButton
	{
		get
		{
			return this.nextMapLevelButton;
		}
		set
		{
			this.nextMapLevelButton = value;
		}
	}

	public bool SalonEnabled
	{
		get
		{
			return salonBuildingCollider.enabled;
		}
		set
		{
			salonBuildingCollider.enabled = value;
		}
	}

	public MapLevelButton SelectedMapLevelButton
	{
		get
		{
			return this.selectedMapLevelButton;
		}
		set
		{
			this.selectedMapLevelButton = value;

			// The value must be non-null, because its transform is read right away. The offsets
			// place the arrow above the button and shifted on the other two axes.
			Vector3 arrowTarget = selectedMapLevelButton.transform.position;
			arrowTarget.x += 0.3f;
			arrowTarget.y += 1.5f;
			arrowTarget.z += 0.75f;
			PositionTweener.Begin(mapLevelArrow, mapLevelArrow.transform.position, arrowTarget, 20.0f, Services.GuiTime);
			mapLevelArrow.transform.rotation = selectedMapLevelButton.transform.rotation;

			// Posted on every assignment, even when the same button is assigned again.
			NotificationCenter.DefaultCenter.PostNotification(gameObject, "MapLevelButtonSelected");
		}
	}

	public int SimulatedLevelToSelect
	{
		get
		{
			return this.simulatedLevelToSelect;
		}
		private set
		{
			this.simulatedLevelToSelect = value;
		}
	}

	private void MoveLeft()
	{
		// Both moves check first, so index 1 is the leftmost selectable level, and moving right
		// requires the next index to be unlocked.
		if(CanPreviousLevelBeSelected())
		{
			SimulateLevelSelected(SelectedMapLevelButton.levelIndex - 1);
		}		
	}

	private void MoveRight()
	{
		if(CanNextLevelBeSelected())
		{
			SimulateLevelSelected(SelectedMapLevelButton.levelIndex + 1);
		}
	}
	#endregion

	#region Core events
    public void LoadMaiMenu()
    {
        BookInfo.Instance.LoadFromMap = true;
        Services.Scene.StandardLoadScene("Book");
    }

	public void LoadShop()
	{
		if (SalonEnabled)
		{
            Services.Scene.StandardLoadScene("Salon");
			// The collider is disabled after the first load request, so later calls do nothing
			// until SalonEnabled is set true again.
			SalonEnabled = false;
		}
	}

	public void LoadNextLevel()
	{
		if (SelectedMapLevelButton != null)
		{
			SelectedMapLevelButton.LoadLevel();
		}
	}
	#endregion

	#region Level loading
    public bool IsLevelLoadingEnabled()
    {
        return levelLoadingEnabled;
    }

	public void EnableLevelLoading()
	{
        levelLoadingEnabled = true;
	}

	public void DisableLevelLoading()
	{
        levelLoadingEnabled = false;		
	}

	public void LoadLevel(string levelName, int levelIndex, LightProbes lProbes)
	{
		if(!IsLevelLoadingEnabled())
		{
			return;
		}
		
		if(Player.Instance.IsLevelUnlocked(levelIndex))
		{			
			// MapLevelButtonFired goes out before the level info is filled and the scene load
			// begins.
			NotificationCenter.DefaultCenter.PostNotification(gameObject, "MapLevelButtonFired");
			
			MapLoadingLevelInfo.Instance.LevelToLoad = levelName;
			MapLoadingLevelInfo.Instance.LightProbes = lProbes;
			MapLoadingLevelInfo.Instance.CurrentlyPlayingLevelIndex = levelIndex;
			Services.Scene.StandardLoadScene("LoadingLevel");
			
			// From here on, LoadLevel and button taps are ignored until EnableLevelLoading runs.
			DisableLevelLoading();
		}
	}
	#endregion
	
	#region Map simulated interaction
	private void SimulateLevelSelected(int index)
	{
		// The index is stored before posting, because each MapLevelButton reads
		// SimulatedLevelToSelect while handling the notification.
		SimulatedLevelToSelect = index;

		NotificationCenter.DefaultCenter.PostNotification(NotificationCenter.Notification.Create(gameObject, "SimulateSelectLevel"));
	}
	#endregion
	
	#region Level selectors helper methods
	public bool CanPreviousLevelBeSelected()
	{
		// Both helpers dereference SelectedMapLevelButton, so a button must already be selected.
		return SelectedMapLevelButton.levelIndex > 1;
	}

	public bool CanNextLevelBeSelected()
	{
		return Player.Instance.IsLevelUnlocked(SelectedMapLevelButton.levelIndex + 1);
	}
	#endregion

	#region MonoBehaviour	
	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError("There can NOT be more than one MapManager in the scene!");
		}		
	}

	private void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	private void Start () 
	{
		// The music is started only if it is not already playing, so an existing playback is not
		// restarted.
		if(!AudioController.IsPlaying("mapMusic"))
			AudioController.PlayMusic("mapMusic");

        // The salon entrance stays disabled until the player has seen the salon tutorial.
        SalonEnabled = Player.Instance.SalonTutorialSeen;
	}
	#endregion
}
