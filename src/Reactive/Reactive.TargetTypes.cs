/*
 * Defines movement and facing targets that are stored as expressions and resolved later. Each
 * subclass keeps its expression string, and when ExprToValue is called with a BehaviorTree
 * blackboard it turns the blackboard's string result into its public fields. Clone builds a new
 * instance from the same expression, so resolved values are not copied and have to be resolved
 * again. TargetPos is the only type that can also be built from numbers.
 */
namespace Reactive
{
	public class TargetBase
	{
		public Targets targetType;

		public TargetBase(Targets type)
		{
			targetType = type;
		}

		public virtual void ExprToValue(BehaviorTree.Blackboard blackboard)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}

		public virtual TargetBase Clone()
		{
			// The base type has no data of its own to copy and returns null; all four subclasses
			// here override this method.
			return null;
		}
	}

	public class TargetDirection : TargetBase
	{
		public string direction;
		string valueExpr;

		public TargetDirection(string valueExpr)
			: base(Targets.Direction)
		{
			this.valueExpr = valueExpr;
		}

		public override void ExprToValue(BehaviorTree.Blackboard blackboard)
		{
			direction = blackboard.GetStringFromExpr(valueExpr);
		}

		public override string ToString()
		{
			return direction;
		}

		public override TargetBase Clone()
		{
			return new TargetDirection(valueExpr);
		}
	}

	public class TargetGrid : TargetBase
	{
		public int x, y;
		string valueExpr;

		public TargetGrid(string valueExpr)
			: base(Targets.Grid)
		{
			this.valueExpr = valueExpr;
		}

		public override void ExprToValue(BehaviorTree.Blackboard blackboard)
		{
			string text = blackboard.GetStringFromExpr(valueExpr);
			// The resolved string is read as "x,y". "3,7" gives x = 3 and y = 7, a single "3" sets
			// only x and leaves y unchanged, and any parts after the second are ignored. int.Parse
			// throws FormatException for a part that is not an integer, such as "3.5".
			string[] data = text.Split(',');
			if (data.Length >= 1)
				x = int.Parse(data[0]);
			if (data.Length >= 2)
				y = int.Parse(data[1]);
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", x, y);
		}

		public override TargetBase Clone()
		{
			return new TargetGrid(valueExpr);
		}
	}

	public class TargetPos : TargetBase
	{
		public float x, y;
		string valueExpr;

		public TargetPos(string valueExpr)
			: base(Targets.Pos)
		{
			this.valueExpr = valueExpr;
		}

		public TargetPos(float x, float y)
			: base(Targets.Pos)
		{
			this.x = x;
			this.y = y;
		}

		public override void ExprToValue(BehaviorTree.Blackboard blackboard)
		{
			// A TargetPos built from numbers has no expression and keeps its x and y.
			if (valueExpr == null) return;
			// Parsed like TargetGrid but into floats, so "6,-2" gives x = 6 and y = -2.
			string text = blackboard.GetStringFromExpr(valueExpr);
			string[] data = text.Split(',');
			if (data.Length >= 1)
				x = float.Parse(data[0]);
			if (data.Length >= 2)
				y = float.Parse(data[1]);
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", x, y);
		}

		/// <summary>
		/// Copies the expression, or the x and y of a TargetPos built from numbers.
		/// </summary>
		public override TargetBase Clone()
		{
			if (valueExpr == null) return new TargetPos(x, y);
			return new TargetPos(valueExpr);
		}
	}

	public class TargetSpawnPoint : TargetBase
	{
		public string name;
		string nameExpr;

		public TargetSpawnPoint(string nameExpr)
			: base(Targets.SpawnPoint)
		{
			this.nameExpr = nameExpr;
		}

		public override void ExprToValue(BehaviorTree.Blackboard blackboard)
		{
			name = blackboard.GetStringFromExpr(nameExpr);
		}

		public override string ToString()
		{
			return string.Format("SpawnPoint={0}", name);
		}

		public override TargetBase Clone()
		{
			return new TargetSpawnPoint(nameExpr);
		}
	}
}
