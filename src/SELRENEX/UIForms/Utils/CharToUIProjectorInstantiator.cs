/*
 * A singleton that holds at most one CharToUIProjector reference and destroys that projector's
 * GameObject when it is destroyed itself.
 */
using UnityEngine;
using PRINOFEN;

namespace SELRENEX.UIForms.Utils
{
    public class CharToUIProjectorInstantiator : Singleton<CharToUIProjectorInstantiator>
    {
        public CharToUIProjector ProjectorPrefab;
        public RectTransform PlaceHolder;

        private CharToUIProjector projectorInstance;

       

        void StartNewtorkPrefab(GameObject obj)
        {

            if (!projectorInstance)
            {

                // Looks up the object by its exact clone name. It keeps that object's projector
                // only when its ThirdPersonNetworkVik reports isMineBoolean as false; once a
                // projector is held, later calls do nothing.
                GameObject g = GameObject.Find("Charprefab(Clone)");

                if (!g.GetComponent<ThirdPersonNetworkVik>().isMineBoolean)
                {
                    projectorInstance = g.GetComponent<CharToUIProjector>();
                }
                return;
            }


        }

        void OnDestroy()
        {


            if (projectorInstance)
            {
                Destroy(projectorInstance.gameObject);
            }
        }

    }
}
