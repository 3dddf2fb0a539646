// Stand-in for the AmplifyColorEffect camera effect: a Behaviour that is only turned on and off.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour { }
