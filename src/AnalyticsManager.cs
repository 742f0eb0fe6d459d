/*
 * A singleton component with no fields or methods of its own.
 */
using UnityEngine;

public class AnalyticsManager : PRINOFEN.Singleton<AnalyticsManager>
{

}
