/*
 * Contract for an overlay layer that locks and unlocks all colliders and reports whether they are
 * locked. It adds or removes orthographic proxy colliders and sets a perspective proxy collider,
 * each with its allowed actions. It also hands out a disposable waiting request and gives access
 * to the loading widget, both hand cursors and an orthographic object.
 */
using System;
using UnityEngine;
public interface IOverlieController
{
	void LockAllColliders();

	void UnlockAllColliders();

	IDisposable WaitingRequest();

	bool IsAllCollidersLocked();

	void AddOrthoGraphicProxyCollider(GameObject source, Bounds bounds, params ProxyColliderActions[] actions);

	bool RemoveOrthoGraphicProxyCollider(GameObject source);

	void SetPerspectiveProxyCollider(GameObject source, Bounds bounds, params ProxyColliderActions[] actions);

	ILoadingWidget GetLoadingWidget();

	HandCursor GetOrthoGraphicHandCursor();

	HandCursor GetPerspectiveHandCursor();

	GameObject GetOrthoGraphicCC();
}
