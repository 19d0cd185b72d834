/*
 * Request extending CtoS_Base with an integer birth, a blood_type string and an integer
 * constellation.
 */
using UnityEngine;

public class CtoS_ProfileBirthEdit : CtoS_Base {
	public int birth;
	public string blood_type;
	public int constellation;

	public CtoS_ProfileBirthEdit () {}
}
