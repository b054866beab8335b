/*
 * Moves an avatar object and then has its PlayerIdentifier remove it. With "UP" a sequence lowers
 * its local Y to -30 over 1.2 s while a separate tween shrinks it to 0.01 scale; any other
 * direction raises it to 15 over 0.6 s. When the sequence ends, its callback KillOldAvatar stops
 * both tweens and asks the identifier to remove the object. Init must run first, since it stores
 * the direction and identifier that the later calls use.
 */
using UnityEngine;
using DG.Tweening;

public class DIYSelectionTween : MonoBehaviour
{
    Tween childTween;
    Sequence childTweenSequence;
    GameObject oldAvatar;
    PlayerIdentifier myPlayerIdentifier;
    Ease childScale = Ease.Linear;
    string myDir = string.Empty;

    /// <summary>
    /// Builds the movement sequence and ends it with a KillOldAvatar callback, so the object
    /// removes itself once the move finishes.
    /// </summary>
    public void Init(string what, PlayerIdentifier myPID)
    {
        myDir = what;
        myPlayerIdentifier = myPID;
        if (GetComponents<DIYSelectionTween>().Length > 1)
        {
            UnityEngine.Debug.Log("TOO MANY DIYS HERE " + GetComponents<DIYSelectionTween>().Length);
        }
        oldAvatar = this.gameObject;

        childTweenSequence = DOTween.Sequence().SetId(666);

        if(what == "UP")
        {
            childTweenSequence.Append( gameObject.transform.DOLocalMoveY(-30, 1.2f).SetEase(Ease.OutQuad).SetId(666));
           
            childTweenSequence.AppendCallback(KillOldAvatar);
            // The shrink runs beside the sequence, not inside it. It starts at 0.3 s and ends at
            // 1.1 s, just before the 1.2 s move finishes and the callback fires.
            childTween = gameObject.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.8f).SetEase(childScale).SetDelay(0.3f).SetId(666);
        }
        else
        {
            childTweenSequence.Append(gameObject.transform.DOLocalMoveY(15, 0.6f).SetEase(Ease.Linear).SetId(666));            
            childTweenSequence.AppendCallback(KillOldAvatar);
        }
    }
    
    /// <summary>
    /// Lets a caller stop every instance whose direction label differs from the newly chosen one; a
    /// matching instance keeps running.
    /// </summary>
    public void KillOtherDirections(string newDir)
    {
        if (myDir != newDir)
        {
            KillOldAvatar();
        }
        
    }

    public void KillOldAvatar()
    {
        // Both tweens are stopped before removal, so neither keeps driving the transform of an
        // object being removed.
        KillTweens();

        // Unity's overloaded equality reports a destroyed component as null, so removal is skipped
        // once this component is already gone.
        if (this ==null)
        {
            Debug.Log("Should I be null?");
        }
        else
        {
            myPlayerIdentifier.RemoveTWEENFrom(this.gameObject, true);
        }
       
    }

    public void KillTweens()
    {
        // The IsActive checks skip tweens that have already completed or been killed.
        if (childTween != null)
        {
            if (childTween.IsActive())
            {
                childTween.Kill();
            }
        }

        if (childTweenSequence != null)
        {
            if (childTweenSequence.IsActive())
            {
                childTweenSequence.Kill();
            }
        }
    }

}
