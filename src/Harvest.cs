/*
 * Flies a spawned reap effect toward destination while moving forward at speed units per second.
 * It turns to face the destination over turnDuration seconds. Once it is within radius of the
 * destination, it credits value to GameManager.Reap and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Harvest : MonoBehaviour
{
    public float turnDuration = 0.25f;
    public float value = 0.0f;
    public float speed = 10f;
    public Vector3 destination = Vector3.up * 18;
    public float radius = 2;

    private void Start()
    {
        StartCoroutine(Turn());
    }

    private void Update()
    {
        // Compares squared lengths to avoid a square root; e.g. radius 2 triggers at a squared
        // distance of 4 or less.
        if (radius * radius >= Vector3.SqrMagnitude(destination - transform.position))
        {
            GameManager.Reap(value);
            Destroy(gameObject);
        }

        transform.position += transform.forward * speed * Time.deltaTime;
    }

    private IEnumerator Turn()
    {
        float currentDuration = 0.0f;
        float currentInterp = 0.0f;

        Vector3 start = transform.forward;
        // LookAt only captures the final heading; the loop then lerps forward from the starting
        // direction.
        transform.LookAt(destination);
        Vector3 target = transform.forward;

        while (currentInterp <= 1.0f)
        {
            transform.forward = Vector3.Lerp(start, target, currentInterp);
            yield return null;

            currentDuration += Time.deltaTime;
            currentInterp = Mathf.Clamp(currentDuration / turnDuration, 0.0f, 1.0f);
        }
    }
}
