/// <summary>
/// Delegate signatures for GUI events, each tagged with a dfEventCategory grouping it by kind of
/// input or change. Most pass the control that raised the event plus its event data. The property
/// and value handlers carry the new value as a generic T, the value handler takes an object sender,
/// and gesture handlers accept only dfGestureBase subtypes.
/// </summary>
[dfEventCategory("Child Controls")]
public delegate void ChildControlEventHandler(dfControl container, dfControl child);

[dfEventCategory("General")]
public delegate void ControlCallbackHandler(dfControl control);

[dfEventCategory("Mouse Input")]
public delegate void ControlMultiTouchEventHandler(dfControl control, dfTouchEventArgs touchData);

[dfEventCategory("Drag and Drop")]
public delegate void DragEventHandler(dfControl control, dfDragEventArgs dragEvent);

[dfEventCategory("Focus")]
public delegate void FocusEventHandler(dfControl control, dfFocusEventArgs args);

[dfEventCategory("Keyboard Input")]
public delegate void KeyPressHandler(dfControl control, dfKeyEventArgs keyEvent);

[dfEventCategory("Mouse Input")]
public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);

[dfEventCategory("Properties")]
public delegate void PropertyChangedEventHandler<T>(dfControl control, T value);

[dfEventCategory("Animation Events")]
public delegate void TweenNotification(dfTweenPlayableBase sender);

[dfEventCategory("Properties")]
public delegate void ValueChangedEventHandler<T>(object sender, T value);

public delegate void dfGestureEventHandler<T>(T gesture) where T : dfGestureBase;
