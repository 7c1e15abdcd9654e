/*
 * Keeps an ordered list of carried objects for a table or a robot, and keeps that owner's single
 * displayed object in step with the front of the list. Adding inserts at index 0 and makes the new
 * object the displayed one, hiding the previous one. Removing promotes whatever object is now
 * first. Robot adds return a DOTween move that parents the object to the robot's holding spot when
 * it completes or is killed. The count and use queries read each listed object's
 * ControladorObjetos component, so those objects need one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class ControladorInventario : MonoBehaviour
{

    public List<GameObject> ObjetosContenidosOutput;
    public List<GameObject> ObjetosContenidos;


    public void AgregarObjetoMesas(GameObject objAgregar, ControladorMesas cMesas)
    {

        if (cMesas.gObjetoContenido != null)
        {
            cMesas.gObjetoContenido.SetActive(false);
            cMesas.gObjetoContenido = null;
        }
        // The newest object goes to the front of the list, matching the object just assigned as
        // displayed.
        ObjetosContenidos.Insert(0, objAgregar);
        cMesas.gObjetoContenido = objAgregar;
    }
    public void DejarObjetoMesas(ControladorMesas cMesas)
    {
        if (cMesas.gObjetoContenido != null)
        {
            ObjetosContenidos.Remove(cMesas.gObjetoContenido);
            cMesas.gObjetoContenido = null;
            if (ObjetosContenidos.Count > 0)
            {
                // The new front of the list becomes the displayed object; if the list is now empty
                // the table slot stays null.
                cMesas.gObjetoContenido = ObjetosContenidos[0];
            }

        }
    }

    public Tween VaciarInventario(ControladorMesas cMesas)
    {
        Tween tween = null;
        if (cMesas.gObjetoContenido != null)
        {
            // Shrinks the shown object over one second, then hides it and clears the table slot.
            // The list is cleared at once, before the tween ends, and null is returned when
            // nothing is shown.
            tween = cMesas.gObjetoContenido.transform.DOScale(Vector3.zero, 1).OnComplete(() => DesactivarObjeto(cMesas));
        }
        ObjetosContenidos.Clear();
        return tween;
    }

    private static void DesactivarObjeto(ControladorMesas cMesas)
    {
        cMesas.gObjetoContenido.SetActive(false);
        cMesas.gObjetoContenido = null;
    }


    public bool EstaLleno()
    {
        return true;
    }

    public Tween AgregarObjetoRobot(GameObject objAgregar, ControladorRobots cRobot)
    {

        if (cRobot.gContenido != null)
        {
            cRobot.gContenido.SetActive(false);
            cRobot.gContenido = null;
        }
        ObjetosContenidos.Insert(0, objAgregar);
        objAgregar.SetActive(true);
        cRobot.gContenido = objAgregar;
        // OnKill also snaps the object into place, so killing the tween early still leaves it
        // parented at the holding spot.
        return cRobot.gContenido.transform.DOMove(cRobot.gLugarObjeto.transform.position, 1).OnComplete(() => AsignarPosicion(cRobot)).OnKill(() => AsignarPosicion(cRobot));
    }

    public void AsignarPosicion(ControladorRobots cRobot)
    {
        cRobot.gContenido.transform.SetParent(cRobot.gLugarObjeto.transform);
        cRobot.gContenido.transform.position = cRobot.gLugarObjeto.transform.position;
    }

    public void DejarObjetoRobot(ControladorRobots cRobot)
    {

        if (cRobot.gContenido != null)
        {
            ObjetosContenidos.Remove(cRobot.gContenido);
            cRobot.gContenido.SetActive(false);

            if (ObjetosContenidos.Count > 0)
            {
                cRobot.gContenido = ObjetosContenidos[0];
            }



        }

    }

    public List<Materiales> ListaMateriales()
    {
        List<Materiales> lListaMat = new List<Materiales>();
        foreach (GameObject objeto in ObjetosContenidos)
        {
            // Builds the distinct materials in first-seen order and skips objects without the
            // component; for example, objects of materials A, B, A give [A, B].
            if (objeto.GetComponent<ControladorObjetos>() && lListaMat.IndexOf(objeto.GetComponent<ControladorObjetos>().materiales) == -1)
            {
                lListaMat.Add(objeto.GetComponent<ControladorObjetos>().materiales);
            }
        }
        return lListaMat;
    }

    public Tween UsarMaterial(Materiales.Objetos tipo, Transform pInicial, Transform pFinal)
    {
        Tween tween = null;
        GameObject objetoMover = null;
        for (int i = 0; i < ObjetosContenidos.Count; i++)
        {
            // Only the first matching object is used. It is shown at pInicial, moved to pFinal
            // over one second and hidden when the move completes, and it is removed from the list
            // immediately. If no object matches, the method returns null.
            if (ObjetosContenidos[i].GetComponent<ControladorObjetos>().materiales.objeto == tipo)
            {
                objetoMover = ObjetosContenidos[i];
                print("Se elimino este material: " + tipo.ToString());
                objetoMover.SetActive(true);
                objetoMover.transform.position = pInicial.position;
                tween = objetoMover.transform.DOMove(pFinal.position, 1).OnComplete(() => { objetoMover.SetActive(false); });
                print("Este es el tween de usarMaterial: " + tween);
                ObjetosContenidos.RemoveAt(i);
                return tween;

            }
        }
        return tween;
    }

    public int ContarMaterial(Materiales.Objetos tipo)
    {
        int iConteo = 0;
        foreach (GameObject objeto in ObjetosContenidos)
        {
            if (objeto.GetComponent<ControladorObjetos>().materiales.objeto == tipo)
            {
                iConteo++;
            }
            else {print("este es el material:" + tipo.ToString()); }
            

        }
        return iConteo;
    }

}
