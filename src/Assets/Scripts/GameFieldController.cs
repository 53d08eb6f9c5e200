/*
 * Links a scene's gun, enemy spawner and click guard, found by child name in Start. Opening or
 * closing the field runs the gun's start-up or shut-down, then calls the caller's done action;
 * starting a game shows the click guard and sends enemies in until the enemies report game over.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The gun platform is in the game field. So, it would be obviously here.
/// </summary>
public class GameFieldController : MonoBehaviour {

    void Start() {
        Transform theOwnTransform = transform;

        // Find returns null for a missing child, so these names must match the hierarchy.
        itsGun = theOwnTransform.Find("Kyklops").Find("GunCore").GetComponent<GunController>();
        itsEnemyMother = theOwnTransform.Find("Enemies").GetComponent<EnemyMother>();
        itsEnemyMother.SetDelegate(GameOver);
		itsClickGuard = theOwnTransform.Find("ClickGuard").gameObject;
    }

    public void OpenField(Action theDoneSignal) {
        // Open and close share this field, so a later call replaces an earlier pending action.
        itsDoneSignal = theDoneSignal;
        itsGun.StartUp(StartUpDone);
    }

    void StartUpDone() {
        itsDoneSignal();
    }

    public void CloseField(Action theDoneSignal) {
        itsDoneSignal = theDoneSignal;
        itsGun.ShutDown(ShutDownDone);
    }

    void ShutDownDone() {
        itsDoneSignal();
    }

    public void StartGame() {
		itsClickGuard.SetActive(true);
        itsEnemyMother.Intrude();
    }

    void GameOver() {
		itsClickGuard.SetActive(false);
        // SetDelegate must have run first, since this calls the stored action directly.
        itsGameOverSignal();
    }

    public void SetDelegate(Action theGameOverSignal) {
        itsGameOverSignal = theGameOverSignal;
    }

    GunController itsGun;
    EnemyMother itsEnemyMother;
    GameObject itsClickGuard;
	private Action itsDoneSignal;
	private Action itsGameOverSignal;
}
