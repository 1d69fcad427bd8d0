using System;

namespace Talkative
{
    /// <summary>
    /// Kinds of events that dialog triggers wait for, one bit each, as named in the Event attribute
    /// of a Wait node. The highest bit is FacebookMessage (1 &lt;&lt; 21), so the bits fit the
    /// 23 slots of DialogEventStorage. The BITS_* names are those TriggerManager records; range
    /// kinds share the bits of the Near..Max distance steps.
    /// </summary>
    [Flags]
    public enum EventBits : uint
    {
        None = 0,
        NONE = None,
        Default = None,

        PlayerApporach = 1u << 0,
        PlayerInRange = 1u << 1,
        Mid = 1u << 2,
        Far = 1u << 3,
        Max = 1u << 4,
        OutOfRange = 1u << 5,
        UIStatusChange = 1u << 6,
        DoorClosed = 1u << 7,
        SpeakMessage = 1u << 8,
        ChatMessage = 1u << 9,
        WidgetActivated = 1u << 10,
        WindowActivated = 1u << 11,
        TimedOut = 1u << 12,
        WorldEvent = 1u << 13,
        SystemEvent = 1u << 14,
        CharacterEvent = 1u << 15,
        PlayerEvent = 1u << 16,
        UIEvent = 1u << 17,
        AvatarMessage = 1u << 18,
        DialogMessage = 1u << 19,
        SystemTrigger = 1u << 20,
        FacebookMessage = 1u << 21,

        Near = PlayerInRange,
        RangeInGeneral = PlayerInRange,
        RangeOfLocation = Mid,
        RangeOfTimeSpan = Far,
        CameraPanTo = Max,
        AVATAR_ENTER = PlayerInRange,

        BITS_PLAYER_IS_APPROACHED = PlayerApporach,
        BITS_PLAYER_IS_APPROACHING = PlayerInRange,
        BITS_CHARACTER_OUT_OF_RANGE = OutOfRange,
        BITS_SCENE_CHANGED = WorldEvent,
        BITS_CHARACTER_ACTION = CharacterEvent,
        BITS_PLAYER_ACTION = PlayerEvent,
        BITS_UI_ACTION = UIEvent,
        BITS_WIDGET_SHOW = WidgetActivated,
        BITS_WIDGET_HIDE = UIStatusChange,

        /// <summary>
        /// Events of something done (by a character, the player or the UI); triggers on them keep
        /// the talk interval of their NPC.
        /// </summary>
        ANY_ACTION = CharacterEvent | PlayerEvent | UIEvent,
    }
}
