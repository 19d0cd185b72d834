/*
 * Response carrying only the inherited StoC_Base fields, with none of its own.
 */
using UnityEngine;

public class StoC_ProfileIntroductionEdit : StoC_Base {

}
