/*
 * Posts NewGearOnMap whenever SalonGearUnlocks reports new gear for the player. The check runs
 * once, one frame after Start, and again one frame after each StarMoneyChanged notification
 * received while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class MapNewGearTrigger : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return 0;

        CheckForNewGear();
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
        // The check runs on the following frame rather than inside the notification handler
        // itself.
        yield return 0;
       
        CheckForNewGear();
    }

    private void CheckForNewGear()
    {
        if (SalonGearUnlocks.IsAnyGearNew(Player.Instance))
        {
            NotificationCenter.DefaultCenter.PostNotification(NotificationCenter.Notification.Create(gameObject, "NewGearOnMap"));
        }
    }
}
