/*
 * Keeps a list of RepeatSnapshot entries for a race.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceRepeat : MonoBehaviour {
    List<RepeatSnapshot> data = new List<RepeatSnapshot>();
    public void addSnapShot(RepeatSnapshot rs) {
    }
}
