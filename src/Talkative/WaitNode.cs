using System;
using System.Collections.Generic;
using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// Holds until the OnWait handler finds an event of the kinds in Event (EventBits names,
    /// joined by "|") that meets every Property element: Type (a PropertyType), Operation (an
    /// OperationType, Equal by default) and Value.
    /// </summary>
    public class WaitNode : Node
    {
        public enum PropertyType
        {
            ID, RefID, InstanceID, Type, GroupID, Tag, Text, Level, Position, Range, Actor, ActorID,
            ActorType, ActionType, WidgetID, InteriorRefID, IsInMyTown, IsNotInMyTown, IsOutSceneNpc,
            IsNotOutSceneNpc, InSueLocalTimeRange,
        }

        public enum OperationType
        {
            Equal, NotEqual, LessThan, LessThanOrEqual, GreaterThan, GreaterThanOrEqual, StartsWith,
            NotStartsWith, DistanceInRange, True, False,
        }

        public EventBits EventBitMask { get; private set; }
        public List<PropertyType> Properties { get; private set; }
        public List<OperationType> Operations { get; private set; }
        public List<string> Values { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            EventBitMask = (EventBits)Enum.Parse(typeof(EventBits), Attr(xml, "Event", "None").Replace('|', ','));
            Properties = new List<PropertyType>();
            Operations = new List<OperationType>();
            Values = new List<string>();
            foreach (XMLReader.Node property in xml.children)
            {
                Properties.Add((PropertyType)Enum.Parse(typeof(PropertyType), Attr(property, "Type")));
                Operations.Add((OperationType)Enum.Parse(typeof(OperationType), Attr(property, "Operation", "Equal")));
                Values.Add(Attr(property, "Value", string.Empty));
            }
        }
    }
}
