using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Receives the UnityEngine.Object that made the call.
/// </summary>
public delegate void ContextCallback(UnityEngine.Object callContext);
/// <summary>
/// The returned IEnumerator can be started as a Unity coroutine.
/// </summary>
public delegate IEnumerator CallbackCoroutine();
/// <summary>
/// A plain notification with no arguments.
/// </summary>
public delegate void Callback();
