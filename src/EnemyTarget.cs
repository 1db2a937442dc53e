/*
 * Contract for anything enemies attack: take damage, expose collider and transform, revive.
 */
using UnityEngine;

public interface EnemyTarget
{
    void OnHit(float damage);
    Collider GetCollider();
    Transform GetTransform();
    void DoRevive();
}
