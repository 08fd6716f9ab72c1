/*
 * Boss type whose behaviour is all inherited unchanged from VSUnitAI.
 */
using UnityEngine;

public class VSUnitAI_BossH3 : VSUnitAI{}
