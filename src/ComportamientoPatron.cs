/*
 * Moves the object through HitosPatronMovimiento in order and loops back to the first waypoint
 * after the last. Each frame Update counts down a pause timer and looks up the speed for the
 * current index. It then calls IrHaciaHito, which steps toward the waypoint and returns true once
 * it is within tolerance. On arrival Update enables every MonoBehaviour on that waypoint whose
 * type name contains "Patron", then advances the index. When parada is set, IrHaciaHito starts a
 * pause of TiempoEspera seconds on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComportamientoPatron : MonoBehaviour
{
    private Scene thisScene;
    public GameObject[] HitosPatronMovimiento;
    public float[] VelocidadesPatronMovimiento;
    public float TiempoEspera = 2f;
    public bool parada = true;
    private float stopTime;
    Transform thisTransform;
    private int HitoSiguiente = 0;

    void Start()
    {
        thisTransform = this.transform;
    }

    void Update()
    {
        if (stopTime > 0)
            stopTime -= Time.deltaTime;
        float vel = 0f;
        try
        {
            // VelocidadesPatronMovimiento is read in step with the waypoint index. A missing or
            // short array leaves the speed at 0, so the object stands still for that waypoint.
            vel = VelocidadesPatronMovimiento[HitoSiguiente];
        }
        catch
        {
            vel = 0f;
        }
        // If the waypoint entry is null or destroyed, or the index is out of range, the exception
        // lands in the catch below and that waypoint is skipped.
        try
        {
            if (IrHaciaHito(HitosPatronMovimiento[HitoSiguiente].transform.position, vel))
            {
                MonoBehaviour[] scripts = HitosPatronMovimiento[HitoSiguiente].GetComponents<MonoBehaviour>();
                foreach (MonoBehaviour script in scripts)
                {
                    if (script.GetType().Name.Contains("Patron"))
                    {
                        script.enabled = true;
                    }
                }
                // HitoSiguiente still holds the waypoint just reached during IrHaciaHito. It is
                // advanced only here, so arrival is handled once per waypoint even though
                // IrHaciaHito keeps returning true while the object sits on it.
                if (HitoSiguiente != HitosPatronMovimiento.Length - 1)
                    HitoSiguiente++;
                else
                    HitoSiguiente = 0;
            }
        }
        catch
        {
            if (HitoSiguiente < HitosPatronMovimiento.Length - 1)
                HitoSiguiente++;
            else
                HitoSiguiente = 0;
        }
    }

    private bool IrHaciaHito(Vector3 PosicionHito, float Velocidad)
    {
        Vector3 Diferencia = PosicionHito - thisTransform.position;
        // Arrival is tested per axis with a 0.02 tolerance. For example, an offset of (0.01, 0,
        // 0.03) still moves, because z exceeds 0.02.
        if (Mathf.Abs(Diferencia.x) > 0.02f || Mathf.Abs(Diferencia.y) > 0.02f || Mathf.Abs(Diferencia.z) > 0.02f)
        {
            // The object stays put while the pause timer is 0.1 or more, so it resumes moving
            // about 0.1 s before the timer reaches zero.
            if (stopTime < 0.1f)
            {
                // Normalizing before scaling makes Velocidad a speed in world units per second,
                // whatever the distance to the waypoint.
                Diferencia.Normalize();
                Diferencia *= Velocidad;
                thisTransform.Translate(Diferencia * Time.deltaTime, Space.World);
            }
            return false;
        }
        else
        {
            if (parada)
            {
                thisScene = SceneManager.GetActiveScene();
                // For Spike-tagged objects the "spike" sound plays on arrival at waypoint index 1
                // in scene "Level_01_017", and at index 0 in every other scene.
                if (thisScene.name == "Level_01_017")
                {
                    if (this.gameObject.tag.Contains("Spike") && HitoSiguiente == 1)
                    {
                        ManagerAudio.managerAudio.StartSound("spike");
                    }
                }
                else
                {
                    if (this.gameObject.tag.Contains("Spike") && HitoSiguiente == 0)
                    {
                        ManagerAudio.managerAudio.StartSound("spike");
                    }
                }
                stopTime = TiempoEspera;
            }
            return true;
        }
    }
}
