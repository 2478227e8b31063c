using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

/// <summary>
/// Base of the hand cursor animations. It takes the scene's HandCursor and the source object by id;
/// Start binds the cursor to the source object (when there is one) in the given direction, then runs
/// the subclass's prepare and start steps.
/// </summary>
public abstract class HandCursorAnimation
{
    protected HandCursor handCursor;
    protected InteractiveUIObject sourceObject;
    private readonly HandCursorDirectionType direction;

    protected HandCursorAnimation(string sourceObjectId, HandCursorDirectionType direction)
    {
        this.direction = direction;
        handCursor = Object.FindObjectOfType<HandCursor>();
        sourceObject = Singleton<InteractiveUIManager>.Instance.GetInteractiveObjectById(sourceObjectId);
    }

    public void Start()
    {
        if (sourceObject != null)
            handCursor.Bind(sourceObject, direction);
        prepareImpl();
        startImpl();
    }

    public void Stop()
    {
        stopImpl();
    }

    protected virtual void prepareImpl()
    {
    }

    protected abstract void startImpl();

    protected abstract void stopImpl();
}
