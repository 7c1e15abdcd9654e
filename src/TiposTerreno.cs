/*
 * Enumerates five terrain kinds as named constants.
 */
using UnityEngine;
public enum TiposTerreno { Tierra, Agua, Arena, Hierba, Montaña }
