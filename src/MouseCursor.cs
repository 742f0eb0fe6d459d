/*
 * Singleton component with no members beyond its base.
 */
using UnityEngine;
using PRINOFEN;

public class MouseCursor : Singleton<MouseCursor> {

}
