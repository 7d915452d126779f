/*
 * Contracts for GUI pieces: hosting child controls, producing several render batches, reading
 * touch and key or mouse input, virtualized scroll tiles, data binding, observable values, pooling
 * and font refresh. Each declares only member signatures, so implementers supply all behavior.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IDFControlHost
{
	T AddControl<T>() where T : dfControl;
	dfControl AddControl(Type controlType);
	void AddControl(dfControl child);
	dfControl AddPrefab(GameObject prefab);
}

public interface IDFMultiRender
{
	dfList<dfRenderData> RenderMultiple();
}

public interface IDFTouchInputSource
{
	int TouchCount { get; }
	IList<dfTouchInfo> Touches { get; }
	void Update();
	dfTouchInfo GetTouch(int index);
}

public interface IDFVirtualScrollingTile
{
	int VirtualScrollItemIndex { get; set; }
	void OnScrollPanelItemVirtualize(object backingListItem);
	dfPanel GetDfPanel();
}

public interface IDataBindingComponent
{
	bool IsBound { get; }
	void Bind();
	void Unbind();
}

/// <summary>
/// Member names follow UnityEngine.Input's methods, so an implementation can forward to them or
/// supply input from elsewhere.
/// </summary>
public interface IInputAdapter
{
	bool GetKeyDown(KeyCode key);
	bool GetKeyUp(KeyCode key);
	float GetAxis(string axisName);
	Vector2 GetMousePosition();
	bool GetMouseButton(int button);
	bool GetMouseButtonDown(int button);
	bool GetMouseButtonUp(int button);
}

public interface IObservableValue
{
	object Value { get; }
	bool HasChanged { get; }
}

public interface IPoolable
{
	void Release();
}

public interface IRendersText
{
	void UpdateFontInfo();
}
