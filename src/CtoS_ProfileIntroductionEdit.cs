/*
 * Request extending CtoS_Base with a single introduction text string field.
 */
using UnityEngine;

public class CtoS_ProfileIntroductionEdit : CtoS_Base {
	public string introduction;

	public CtoS_ProfileIntroductionEdit () {}
}
