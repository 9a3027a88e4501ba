/*
 * Keeps a stack of window elements with the top window last. Push builds a window through its
 * parameterless constructor and freezes the previous top. A full-screen window hides the windows
 * below it, down to and including the next full-screen one; a non-full-screen window can switch on
 * the shared blend. Pop finishes the top, unfreezes the new top, and reverses the visibility or
 * blend change. Update, called each frame, updates the top window and any window that asks to
 * update while frozen. The blend comes from Init, and blend handling is skipped while it is null.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using System;

public class WindowManager : Singleton<WindowManager>
{
    enum CommandType
    {
        PUSH,
        POP,
    }

    List<IWindowStackElement> stateStack = new List<IWindowStackElement>();
    IBlend blend;

    public void Init(IBlend blend)
    {
        this.blend = blend;
    }

    public void Clear()
    {
        stateStack.Clear();
    }

    public IWindowStackElement Peek()
    {
        // LINQ Last throws InvalidOperationException when the stack is empty; Current behaves the
        // same way.
        return stateStack.Last<IWindowStackElement>();
    }

    public void SetBlendActivePop(bool value)
    {
        blend.SetActivePop(value);
    }

    public IWindowStackElement Current()
    {
        return stateStack.Last<IWindowStackElement>();
    }

    public bool Contains<T> () where T : IWindowStackElement
    {
        // Matches the exact runtime type only, so subclasses of T do not count.
        return !((from e in stateStack where (e.GetType () == typeof(T)) select e).ToList ().Count == 0);
    }

    public T GetWindow<T>() where T : class, IWindowStackElement
    {
        // Of several matches, the one lowest in the stack is returned.
        List<IWindowStackElement> windows = (from e in stateStack where (e.GetType() == typeof(T)) select e).ToList();
        if (windows.Count > 0)
            return windows.First() as T;
        else
            return null;
    }

    public bool IsCurrentWindow<T>() where T : class, IWindowStackElement
    {
        if (stateStack.Count < 1)
            return false;

        if (stateStack.Last().GetType() == typeof(T))
            return true;

        return false;
    }

    public T Push<T>() where T : IWindowStackElement, new()
    {
        return (T)Push(typeof(T));
    }

    public IWindowStackElement Push(Type t)
    {
        // Only a public parameterless constructor is found here.
        System.Reflection.ConstructorInfo rq = t.GetConstructor(new Type[0]);
        IWindowStackElement newState = rq.Invoke(new object[] {  }) as IWindowStackElement;
        newState.AddCloseAnimationListener();
        if (stateStack.Count != 0)
        {
            int index = stateStack.Count - 1;
            IWindowStackElement topMost = stateStack[index];
            if (newState.IsFullScreen)
            {
                topMost.Visible = false;
                // Example: with stack [full A, popup B], pushing full C hides B, then A, and stops
                // because A is full-screen.
                while (!topMost.IsFullScreen)
                {
                    topMost = stateStack[--index];
                    topMost.Visible = false;
                }
            }
            else
            {
                if(newState.HasBlend && blend != null)
                {
                    // When a blended popup opens over another blended popup, the blend's sort
                    // layer is reset before it is turned on.
                    if(!topMost.IsFullScreen && topMost.HasBlend)
                    {
                        blend.SetSortLayer();
                    }
                    blend.Set(true);
                }
            }

            // The previous top is frozen before the new window is added, so Update will skip it
            // unless it updates while frozen.
            stateStack.Last().Freeze();
        }
        stateStack.Add(newState);
        Debug.Log("<color=orange>" + newState.GetType().Name + "</color>");
        return newState;
    }

    public void Pop()
    {
        IWindowStackElement poppedState = stateStack.Last();
        poppedState.Freeze();
        poppedState.Finish();
        bool isPoppedStateFullScreen = poppedState.IsFullScreen;
        stateStack.RemoveAt(stateStack.Count - 1);
        poppedState = stateStack.Last();
        poppedState.Unfreeze();
        // Mirrors Push: windows are shown again from the new top down to the nearest full-screen
        // window.
        if (isPoppedStateFullScreen)
        {
            int index = stateStack.Count - 1;
            poppedState.Visible = true;
            IWindowStackElement topmost = poppedState;
            while(!topmost.IsFullScreen)
            {
                topmost = stateStack[--index];
                topmost.Visible = true;
            }
        }
        else
        {
            if(blend != null)
            {
                SetBlendActivePop(true);
                int index = stateStack.Count - 1;
                IWindowStackElement topmost = poppedState;
                // Walks down until a window with a blend is found, stopping at a full-screen window;
                // if none exists, the blend stays off.
                while (index >= 0)
                {
                    if (topmost.IsFullScreen)
                    {
                        blend.Set(false);
                        break;
                    }
                    else if (!topmost.HasBlend)
                    {
                        // The post-decrement reads the element at the current index and then moves
                        // one step down.
                        topmost = stateStack[index--];
                        blend.Set(false);
                    }
                    else
                    {
                        blend.SetSortLayer();
                        blend.Set(true);
                        break;
                    }
                }
            }
        }
        Debug.Log("<color=orange>" + stateStack.Last().GetType().Name +  "</color>");
        // Every pop plays the window-pop sound.
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.windowPop, false);
    }

    /// <summary>
    /// Precondition: a window of exactly type T must be on the stack, since windows are popped
    /// until the top matches.
    /// </summary>
    public T PopUntil<T>() where T : IWindowStackElement
    {
        while(stateStack.Last().GetType() != typeof(T))
        {
            Pop();
        }
        return (T)stateStack.Last();
    }

    public void Pop<T>() where T : IWindowStackElement
    {
        // Does nothing when the top window is not exactly T.
        if(stateStack.Last().GetType() == typeof(T))
        {
            Pop();
        }
    }

    public void Update()
    {
        if (stateStack.Count == 0)
        {
            Debug.LogWarning("State stack is empty!");
            return;
        }

        IWindowStackElement topMost = stateStack.Last();

        // Windows are updated from bottom to top.
        foreach (IWindowStackElement state in stateStack)
        {
            if (state.UpdateWhenFrozen || topMost == state)
            {
                state.Update();
            }
        }
    }
}
