/*
 * Builds the gun's emitters and runs its start-up, shut-down and firing. Awake places eleven
 * barrel emitters under the sibling "GunBody" from x = -1.0 to 1.0, plus one guide emitter at the
 * centre. It also registers Fire with the GunMotor, so the motor decides when volleys happen.
 * StartUp and ShutDown share one stored done callback, so a second call made before the first
 * finishes replaces it.
 */
using System;
using System.Collections;
using UnityEngine;
//
// =============================================================================
//
// GunController
//
public class GunController : MonoBehaviour {

    [SerializeField]
    private GameObject itsBarrelPrefab  = null;
    [SerializeField]
    private GameObject itsGuidePrefab   = null;

    private GunMotor   itsMotor;
    private GuideEmitter itsGuide;
    private GunEmitter[] itsEmitters = new GunEmitter[11];
    private Action     itsDoneSignal;

    private void Awake () {
        itsMotor = GetComponent<GunMotor>();
        itsMotor.SetDelegate(Fire);

        Transform theGun = transform.parent.Find("GunBody");
        Vector3 thePosition = Vector3.zero;
        GameObject theObject;

        // ビームエミッタを生成
        for (int x = 0; x < 11; x++) {
            theObject = Instantiate(itsBarrelPrefab, theGun);
            theObject.name = "GunBarrel_" + x.ToString("D2");
            // Spacing is 0.2 apart: x = 0 gives -1.0, x = 5 gives 0.0 and x = 10 gives 1.0.
            thePosition.x = x * 0.2f - 1.0f;
            theObject.transform.localPosition = thePosition;
            itsEmitters[x] = theObject.GetComponent<GunEmitter>();
        }

        // ガイド・ビームエミッタを生成
        theObject = Instantiate(itsGuidePrefab, theGun);
        theObject.name = "BeamGuide";
        thePosition.x = 0.0f;
        theObject.transform.localPosition = thePosition;
        itsGuide = theObject.GetComponent<GuideEmitter>();
    }


    //  StartUp
    //  StartUpSequence（ビームガイド起動）
    //  GunMotor.StartUp
    //  StartUpSequence1
    //  StartUpSequence2
    public void StartUp (Action theDoneSignal) {
        itsDoneSignal = theDoneSignal;
        // The caller is signalled only after the motor finishes starting. The coroutine signals
        // first and enables the guide 0.1 s later.
        itsMotor.StartUp(() => { StartCoroutine(StartUpSequence()); });
    }

    private IEnumerator StartUpSequence () {
        itsDoneSignal();
        yield return new WaitForSeconds(0.1f);
        itsGuide.SetActive(true);
    }


    //  ShutDown
    //  ビームガイド停止
    //  GunMotor.ShutDown
    //  ShutDownDone
    public void ShutDown (Action theDoneSignal) {
        itsDoneSignal = theDoneSignal;
        // The guide is turned off before the motor begins shutting down.
        itsGuide.SetActive(false);
        itsMotor.ShutDown(ShutDownDone);
    }

    private void ShutDownDone () {
        itsDoneSignal();
    }


    /// <summary>
    /// Called by the motor; plays one beam sound for the whole volley of eleven barrels.
    /// </summary>
    private void Fire () {
        AudioClipPlayer.PlayBeam();
        for (int i = 0; i < 11; i++) {
            itsEmitters[i].FireBeam();
        }
    }
}
