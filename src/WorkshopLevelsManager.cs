/*
 * Declares an empty MonoBehaviour that adds no state or behaviour.
 */
using UnityEngine;
using System.Xml.Serialization;

public class WorkshopLevelsManager : MonoBehaviour
{
}
