/*
 * Runs the base effect setup and returns itself to the pool straight away.
 */
using UnityEngine;
using Talteno.Pooling;

public class SoundOnlyFX : FXEffect
{
    public override void Initialize(bool isMine, Transform owner, Transform otherTransfrom = null)
    {
        base.Initialize(isMine, owner, otherTransfrom);
        poolMember.ReturnToPool();
    }
}
