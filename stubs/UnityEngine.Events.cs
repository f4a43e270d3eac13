// Stand-in for Unity's events (see UnityEngine.cs).
using System;

namespace UnityEngine.Events;

public class UnityEvent
{
    Action calls;

    public void AddListener(Action call) => calls += call;

    public void Invoke() => calls?.Invoke();
}
