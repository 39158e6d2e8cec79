/*
 * A callback handed one bool, the yes-or-no answer.
 */
using UnityEngine;

public delegate void YesNoCallback(bool yes);
