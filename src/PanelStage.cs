/*
 * Schedules a single local reminder notification and keeps its id in the NOTIFICATION_ID
 * preference, so a later call can cancel the previous one before scheduling again.
 */
using UnityEngine;

public class PanelStage : MonoBehaviour
{

    public UIWidget widget;
    public RewardStandard reward;

    private int idNotification;

    void Start()
    {
        idNotification = PlayerPrefs.GetInt("NOTIFICATION_ID", 0);
    }

    public void Setup()
    {

    }

    public void SetItemNotification(int hours)
    {
        // An id of 0 means none is stored. Any other id is cancelled even if notifications are now
        // turned off.
        if (idNotification != 0)
            SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.CancelLocalNotification(idNotification);
        if (GameManager.Instance.isNotificationsOn)
        {
            // The delay is hours × 3600 seconds, so 8 hours gives 28800.
            idNotification = SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification
                (
                    "Super Happy Party",
                    SmartLocalization.LanguageManager.Instance.GetTextValue("MNotification_1"),
                    hours * 60 * 60
                );

            PlayerPrefs.SetInt("NOTIFICATION_ID", idNotification);

        }
    }
}
