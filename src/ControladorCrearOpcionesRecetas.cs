/*
 * Builds one menu option per recipe inside a content container and hands each option its recipe,
 * materials and sprite. The previous batch is destroyed first, so calling it again replaces the
 * options instead of stacking duplicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControladorCrearOpcionesRecetas : MonoBehaviour
{
	public void LimpiarObjetos()
	{
		// Unity defers Object.Destroy to the end of the frame, so the old options can still exist
		// briefly after the list is cleared.
		foreach (GameObject gCreacion in this.creaciones)
		{
			UnityEngine.Object.Destroy(gCreacion);
		}
		this.creaciones.Clear();
	}

	public void CrearOpcionesMenu()
	{
		this.LimpiarObjetos();
		for (int i = 0; i < this.recetas.Count; i++)
		{
			// Parenting to contentOpciones' transform places the new option inside that container.
			GameObject gCreacion = UnityEngine.Object.Instantiate<GameObject>(this.prefabsOpcionesCreacion, this.contentOpciones.transform);
			this.creaciones.Add(gCreacion);
			ControladorOpcionCreacion cOpcionCreacion = gCreacion.GetComponent<ControladorOpcionCreacion>();
			cOpcionCreacion.recetaObjeto = this.recetas[i];
			cOpcionCreacion.materialesObjetos = this.recetas[i].material;
			cOpcionCreacion.materialSprite = this.recetas[i].recetaSprite;
			gCreacion.GetComponent<Button>().onClick.RemoveAllListeners();
		}
	}

	public List<Recetas> recetas;

	public GameObject prefabsOpcionesCreacion;

	public GameObject contentOpciones;

	/// <summary>
	/// Holds every spawned option so LimpiarObjetos can destroy them. An empty recetas list leaves
	/// it empty.
	/// </summary>
	public List<GameObject> creaciones;
}
