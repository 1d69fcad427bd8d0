/*
 * Wraps one paid or promotional event: EventInfo holds the event's definition and AvatarEventInfo
 * the player's progress, with concrete types chosen by EventType. UpdateData, run from the
 * constructor, derives a cached new flag and an expiry time per type, while isComplete checks
 * reward progress on demand. Most branches cast with as and then read members, so the objects
 * passed in must match the type expected for EventType or a NullReferenceException follows.
 * AvatarEventData groups these entries with a reset time for the player's event list.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using AttendanceBasic = QuavaRix.AttendanceBasic;
using BannerEvent = QuavaRix.BannerEvent;
using GoalItemEvent = QuavaRix.GoalItemEvent;
using GoalAchieveEvent = QuavaRix.GoalAchieveEvent;
using GoalAchieveEventStep = QuavaRix.GoalAchieveEventStep;

public class EventData
{
    /// <summary>
    /// Cached by UpdateData and returned by IsNew, so after progress changes UpdateData must run
    /// again for the flag to refresh.
    /// </summary>
    private bool isNew = false;

    public EventData(PayEventType eventType, int eventId, object eventInfo, object avatarEventInfo)
    {
        EventType = eventType;
        EventId = eventId;
        EventInfo = eventInfo;
        AvatarEventInfo = avatarEventInfo;

        UpdateData();
    }

    public PayEventType EventType { get; protected set; }
    public int EventId { get; protected set; }
    public System.Object EventInfo { get; protected set; }
    public System.Object AvatarEventInfo { get; protected set; }
    public DateTime ExpireAt { get; set; }

    public void UpdateData()
    {
        // Only the GoalItemEvent branch uses the avatar, to see whether the player already holds
        // this sale item.
        MyAvatarData avatar = DataManager.Instance.GetMyAvatar();

        switch (EventType)
        {
        case PayEventType.AttendanceEvent:
            AttendanceEvent attendanceEvent = EventInfo as AttendanceEvent;
            AvatarAttendanceEvent avatarAttendanceEvent = AvatarEventInfo as AvatarAttendanceEvent;

            // New when a day is ready to claim, or when every day has been attended but the
            // completion reward is unclaimed. Example: 7 days in DayList, LastAttendDayNo 7 and
            // CompleteRewarded false give true.
            isNew = (avatarAttendanceEvent.CanAttendDayNo > avatarAttendanceEvent.LastAttendDayNo) ||
                    ((attendanceEvent.DayList.Count == avatarAttendanceEvent.LastAttendDayNo) && !avatarAttendanceEvent.CompleteRewarded);
            ExpireAt = attendanceEvent.EndAt;
            break;
        
        case PayEventType.AttendanceComebackEvent:
            AttendanceComebackEvent attendanceComebackEvent = EventInfo as AttendanceComebackEvent;
            AvatarAttendanceComebackEvent avatarAttendanceComebackEvent = AvatarEventInfo as AvatarAttendanceComebackEvent;

            isNew = (avatarAttendanceComebackEvent.CanAttendDayNo > avatarAttendanceComebackEvent.LastAttendDayNo) ||
                ((attendanceComebackEvent.DayList.Count == avatarAttendanceComebackEvent.LastAttendDayNo) && !avatarAttendanceComebackEvent.CompleteRewarded);
            ExpireAt = attendanceComebackEvent.EndAt;
            break;

        case PayEventType.Attendance: // 기본 연속 출첵
            AttendanceBasic attendance = EventInfo as AttendanceBasic;
            AvatarAttendanceBasic avatarAttendance = AvatarEventInfo as AvatarAttendanceBasic;
            isNew = avatarAttendance.CanAttendDayNo != avatarAttendance.LastAttendDayNo;
            // Expiry is the first day of the month after the event month, in the network clock's
            // current year. Example: Month 3 gives April 1; Month 12 rolls to January 1 of the
            // next year through AddMonths.
            ExpireAt = new DateTime(NetworkManager.Instance.Now.Year, (int)attendance.Month, 1).AddMonths(1);
            break;

        case PayEventType.PaymentFirstEvent: // 첫 결제
            PaymentFirstEvent paymemntFirstEvent = EventInfo as PaymentFirstEvent;
            isNew = false;
            ExpireAt = paymemntFirstEvent.EndAt;
            break;

        case PayEventType.LuxuryItemEvent:
        case PayEventType.SpecialItemEvent:
            SpecialItemEvent specialItemEvent = EventInfo as SpecialItemEvent;
            isNew = false;
            ExpireAt = specialItemEvent.EndAt;
            break;

        // The four money accumulation types share one definition class and differ only in
        // EventType; none is ever flagged new.
        case PayEventType.Money_Incomming_All:
            MoneyAccumulationEvent moneyAccumulationEvent_In = EventInfo as MoneyAccumulationEvent;
            isNew = false;
            ExpireAt = moneyAccumulationEvent_In.EndAt;
            break;
        case PayEventType.Money_Outgoing_All:
            MoneyAccumulationEvent moneyAccumulationEvent_Out = EventInfo as MoneyAccumulationEvent;
            isNew = false;
            ExpireAt = moneyAccumulationEvent_Out.EndAt;
            break;
        case PayEventType.Money_Incomming_Daily:
            MoneyAccumulationEvent moneyAccumulationEvent_In_Day = EventInfo as MoneyAccumulationEvent;
            isNew = false;
            ExpireAt = moneyAccumulationEvent_In_Day.EndAt;
            break;
        case PayEventType.Money_Outgoing_Daily:
            MoneyAccumulationEvent moneyAccumulationEvent_Out_Day = EventInfo as MoneyAccumulationEvent;
            isNew = false;
            ExpireAt = moneyAccumulationEvent_Out_Day.EndAt;
            break;
            
        case PayEventType.CafeEvent:
        {
            BannerEvent cafeEvent = EventInfo as BannerEvent;
            isNew = false;
            ExpireAt = cafeEvent.EndAt;
            break;
        }
        case PayEventType.GoalItemEvent:
        {
            GoalItemEvent goalItemEvent = EventInfo as GoalItemEvent;

            // A player who already joined this sale item keeps it until the reward expiry rather
            // than the event end.
            if (avatar.AvatarGoalItemEventList != null &&
                avatar.AvatarGoalItemEventList.Exists(a => a.SaleItemRef == goalItemEvent.SaleItemRef))
            {
                ExpireAt = goalItemEvent.RewardExpireAt;
            }
            else
            {
                ExpireAt = goalItemEvent.EndAt;
            }
            isNew = false;
        }
        break;
        case PayEventType.GoalAchieveEvent:
        {
            GoalAchieveEvent goalAchieveEvent = EventInfo as GoalAchieveEvent;
            AvatarGoalAchieveEvent goalAchieveAvatarData = AvatarEventInfo as AvatarGoalAchieveEvent;
            isNew = false;

            if(goalAchieveAvatarData != null) // 보상을 아직 다 못 받았을 때
            {
                // Looks at the next unclaimed step and flags the event once the progress value
                // reaches that step's goal. Example: RewardStep 2, step 3 with GoalValue 100 and
                // ActionValue 120 give true; if no later step exists the flag stays false.
                GoalAchieveEventStep step = goalAchieveEvent.StepList.Find(a => a.Step == (goalAchieveAvatarData.RewardStep + 1));
                if(step != null)
                {
                    if (step.GoalValue <= goalAchieveAvatarData.ActionValue)
                    {
                        isNew = true;
                    }
                }
            }
            // Each player's run of a repeating event has its own expiry; without player data the
            // event end is used.
            if(goalAchieveEvent.Repeat && goalAchieveAvatarData != null) // 반복형일때
            {
                ExpireAt = goalAchieveAvatarData.ExpireAt;
            }
            else
            {
                ExpireAt = goalAchieveEvent.EndAt;
            }
        }
        break;
        default:
            // Unknown types never expire and are never new.
            ExpireAt = DateTime.MaxValue;
            isNew = false;
            break;
        }
    }

    public bool IsNew()
    {
        return isNew;
    }

    /// <summary>
    /// Reads progress on every call rather than using the values cached by UpdateData.
    /// </summary>
    public bool isComplete()
    {
        switch (EventType)
        {
        case PayEventType.AttendanceEvent:
            AvatarAttendanceEvent avatarAttendanceEvent = AvatarEventInfo as AvatarAttendanceEvent;
            return avatarAttendanceEvent.CompleteRewarded;

        case PayEventType.AttendanceComebackEvent:
            AvatarAttendanceComebackEvent avatarAttendanceComebackEvent = AvatarEventInfo as AvatarAttendanceComebackEvent;
            return avatarAttendanceComebackEvent.CompleteRewarded;

        case PayEventType.Attendance:
            AttendanceBasic attendance = EventInfo as AttendanceBasic;
            AvatarAttendanceBasic avatarAttendance = AvatarEventInfo as AvatarAttendanceBasic;
            // Complete once the last attended day equals the number of days in the list.
            return avatarAttendance.LastAttendDayNo ==  attendance.DayList.Count;
        
        case PayEventType.PaymentFirstEvent:
            // For this type AvatarEventInfo is a boxed bool, and unboxing anything else throws.
            return (bool)AvatarEventInfo;

        case PayEventType.LuxuryItemEvent:
        case PayEventType.SpecialItemEvent:
        {
            SpecialItemEvent eventInfo = EventInfo as SpecialItemEvent;
            AvatarSpecialItemEvent avatarEventInfo = AvatarEventInfo as AvatarSpecialItemEvent;

            // Without player slot data nothing has been bought, so the event is not complete.
            if (avatarEventInfo == null || avatarEventInfo.SlotList == null)
            {
                return false;
            }

            // Returns true as soon as any single slot has reached its purchase limit; it does not
            // require every slot.
            foreach(SpecialItemEventSlot slot in eventInfo.SlotList)
            {
                AvatarSpecialItemEventSlot avatarSlot = avatarEventInfo.SlotList.Find(a => a.Slot == slot.Slot);

                if(slot.PurchaseCount <= avatarSlot.BuyCount)
                {
                    return true;
                }
            }
            return false;
        }
        case PayEventType.Money_Incomming_Daily:
        case PayEventType.Money_Incomming_All:
        case PayEventType.Money_Outgoing_Daily:
        case PayEventType.Money_Outgoing_All:
        {
            MoneyAccumulationEvent eventInfo = EventInfo as MoneyAccumulationEvent;
            AvatarMoneyAccumulationEvent avatarEventInfo = AvatarEventInfo as AvatarMoneyAccumulationEvent;
            // A reward step of zero means no reward has been claimed yet.
            if (avatarEventInfo == null ||avatarEventInfo.RewardStepNo == 0)
            {
                return false;
            }
            // Complete when no step lies beyond the last rewarded one. Example: steps 1 to 3 with
            // RewardStepNo 3 give true; with 2 they give false.
            return !eventInfo.StepList.Exists(a => {
                    return a.StepNo > avatarEventInfo.RewardStepNo;
                });
        }

        case PayEventType.GoalItemEvent:
        {
            GoalItemEvent eventInfo = EventInfo as GoalItemEvent;
            AvatarGoalItemEvent avatarEventInfo = AvatarEventInfo as AvatarGoalItemEvent;
            if (avatarEventInfo == null || avatarEventInfo.RewardStep == 0)
            {
                return false;
            }
            // Same rule as the money events, using Step and RewardStep.
            return !eventInfo.StepList.Exists(a => a.Step > avatarEventInfo.RewardStep);
        }
        case PayEventType.GoalAchieveEvent:
        {
                GoalAchieveEvent eventInfo = EventInfo as GoalAchieveEvent;
                AvatarGoalAchieveEvent avatarEventInfo = AvatarEventInfo as AvatarGoalAchieveEvent;
                if (avatarEventInfo == null || avatarEventInfo.RewardStep == 0)
                {
                    return false;
                }
                return !eventInfo.StepList.Exists(a => a.Step > avatarEventInfo.RewardStep);
            }
        default:
            return false;
        }
    }
}

//
// AvatarEventData
//
public class AvatarEventData
{
    /// <summary>
    /// Holds the player's event list, a ribbon event ID and a reset time with its timer ID;
    /// EventList stays null until assigned.
    /// </summary>
    public AvatarEventData()
    {
    }

    public long RibbonEventId
    {
        get;
        set;
    }
    public List<EventData> EventList { get; set; }

    public DateTime EventResetTime { get; set; }
    public long EventResetTimerID { get; set; }
}
