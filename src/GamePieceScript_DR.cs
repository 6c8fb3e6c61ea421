/*
 * Empty component that adds no behaviour to BaseObjectScript.
 */
using UnityEngine;

public class GamePieceScript_DR : BaseObjectScript 
{

}
