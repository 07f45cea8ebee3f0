/*
 * Inspector-assigned prefab Transforms, reached through ObjectManager.Prefabs; the class holds
 * references only and has no behavior.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour {
    public Transform worker;
    public Transform cancelWorkerGadget;
    public Transform troll;
    public Transform entangleParticles;
    public Transform rejuvenateParticles;
    public Transform tutorialArrow;
    public Transform tutorialArrowGUI;
    public Transform deadBanditMushroom;
    public Transform timeStolenPuff;
}
