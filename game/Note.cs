/*
 * Plain data: a key number, four positions and start and end samples.
 */
using UnityEngine;

[System.Serializable]
public class Note :  MonoBehaviour{
  public int key;
  public Vector3 entrance;
  public Vector3 input;
  public Vector3 output;
  public Vector3 exit;
  public float initialSample;
  public float endSample;
}
