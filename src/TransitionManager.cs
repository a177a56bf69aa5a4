/*
 * Switches between two NGUI panels through a lazily built singleton. A curtain transition hooks
 * the half- and full-transition events and starts the panel effect, and the panels swap at the
 * half-way event. Any other type swaps them at once and raises the full-transition event.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class TransitionManager : MonoBehaviour {

    public enum TypeTransition
    {
        SlideNormal,
        SlideBack,
        Curtain
    }


    private UIPanel panelOld;
    private UIPanel panelNew;

    private UIRoot mRoot;

    public PanelShowTransiton panelShowTransition;

    #region GETTERS
    public static TransitionManager Instance
    {
        get { return instance; }
    }
    #endregion GETTERS

    #region SINGLETON
    private static TransitionManager instance;

    /// <summary>
    /// Runs on first access to the type, so Instance works without a scene Awake; it needs an
    /// object named "UIDirector" that carries a UIRoot.
    /// </summary>
    static TransitionManager()
    {
        GameObject container = GameObject.Find("TransitionManager");
        if (container == null)
        {
            container = new GameObject("TransitionManager", typeof(TransitionManager));
        }
        instance = container.GetComponent<TransitionManager>();  
        instance.mRoot = GameObject.Find("UIDirector").GetComponent<UIRoot>();        
    }
    #endregion SINGLETON

    private IEnumerator _ShowTransition(UIPanel panelBack, UIPanel panelNew)
    {              

        this.panelOld = panelBack;
        this.panelNew = panelNew;

        panelShowTransition.ShowTransition();

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Runs midway through a curtain transition; panelOld may be null, but panelNew must be set.
    /// The handler removes itself, so each curtain call subscribes afresh.
    /// </summary>
    private void FinishHalfTransition()
    {
        if (panelOld != null)
        {
            panelOld.gameObject.SetActive(false);
        }            

        panelNew.gameObject.SetActive(true);

        EventsManager.OnFinishHalfTransition -= instance.FinishHalfTransition;
    }

    private void FinishFullTransition()
    {
        EventsManager.OnFinishFullTransition -= instance.FinishFullTransition;
    }


    private void FinishFullSlide()
    {
        EventsManager.CastFinishFullTranstion();
    }

    public void SetCenter(UIPanel panel)
    {
        panel.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// Places the panel one screen width to the right in UI units, e.g. a 1280-pixel screen with
    /// adjustment 1.5 gives x = 1920.
    /// </summary>
    public void SetRight(UIPanel panel)
    {        
        float xSet = NGUITools.screenSize.x * mRoot.pixelSizeAdjustment;
        panel.transform.localPosition = new Vector3(xSet, 0, 0);

    }


    public void ShowTranstion(UIPanel panelOld, UIPanel panelNew, TypeTransition type, float delay = 0f) 
    {

        this.panelOld = panelOld;
        this.panelNew = panelNew;

        if (type == TypeTransition.Curtain)
        {
            EventsManager.OnFinishHalfTransition += instance.FinishHalfTransition;
            EventsManager.OnFinishFullTransition += instance.FinishFullTransition;        

            panelShowTransition.ShowTransition();
        }
        else
        {            
            // Unlike the curtain path, this swap has no null check on panelOld.
            panelNew.gameObject.SetActive(true);

            panelOld.gameObject.SetActive(false);

            FinishFullSlide();
        }

    }

}
