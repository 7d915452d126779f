// Stand-in declarations for the Daikon Forge types that src/dfDelegates.cs and src/dfInterfaces.cs
// name, not Daikon Forge itself. Nothing in this repository calls into them.
using System;

[AttributeUsage(AttributeTargets.Delegate)]
public class dfEventCategoryAttribute : Attribute
{
	public dfEventCategoryAttribute(string category)
	{
	}
}

public class dfMouseEventArgs
{
}

public class dfTouchEventArgs : dfMouseEventArgs
{
}

public class dfDragEventArgs
{
}

public class dfFocusEventArgs
{
}

public class dfKeyEventArgs
{
}

public class dfTweenPlayableBase
{
}

public class dfGestureBase
{
}

public class dfRenderData
{
}

public class dfTouchInfo
{
}

public class dfList<T>
{
}
