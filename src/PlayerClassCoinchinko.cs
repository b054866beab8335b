/*
 * For the variant with avt[1] == 2, a jump that passes the press and jump-count checks first
 * broadcasts ChangeSubCharacter to this object and its children. base.DoJump then runs as usual.
 */
using UnityEngine;

public class PlayerClassCoinchinko : PlayerClass
{
    int perks;

    public override void DoJump()
    {
        if (avt[1] == 2)
        {
            if (myPlayerController.pressBlock)
            {

                if (maxJumps <= 1)
                {
                    return;
                }
            }

            if (myPlayerController.onGround || jumps < maxJumps)
            {
                if (myPlayerController.touchMode == PlayerController.TouchMode.jumping)
                {
                    return;
                }
                // DontRequireReceiver keeps the broadcast from logging an error when no component
                // handles the message.
                BroadcastMessage("ChangeSubCharacter", SendMessageOptions.DontRequireReceiver);
            }
        }

        base.DoJump();
    }
}
