/*
 * Posts GearToRewardOnMap whenever SalonGearUnlocks reports gear still to be rewarded. The check
 * runs one frame after Start and one frame after each StarMoneyChanged notification received while
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class MapUnrewardedGearTrigger : MonoBehaviour
{
    IEnumerator Start()
    {
        // Yielding 0 waits a single frame, the same as yielding null.
        yield return 0;

        CheckForUnrewardedGear();
    }

    void OnEnable()
    {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "StarMoneyChanged");
    }

    void OnDisable()
    {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "StarMoneyChanged");
    }

    private void StarMoneyChanged()
    {
        StartCoroutine(StarMoneyChangedCoroutine());
    }

    private IEnumerator StarMoneyChangedCoroutine()
    {
        yield return 0;
       
        CheckForUnrewardedGear();
    }

    private void CheckForUnrewardedGear()
    {
        if (SalonGearUnlocks.IsAnyGearToReward(Player.Instance))
        {
            NotificationCenter.DefaultCenter.PostNotification(NotificationCenter.Notification.Create(gameObject, "GearToRewardOnMap"));
        }
    }
}
