/*
 * Keeps or hides an object at start by matching its required flags against the global version
 * settings.
 */
using UnityEngine;

public class VariantElement : MonoBehaviour {

        public bool considersLeverBehaviour = false;
        public bool needsLeverOnGaze = false;

        public bool considersDevice = false;
        public bool needsOculus = false;

        public bool considersCables = false;
        public bool needsCables = false;

        // Use this for initialization
        void Start () {
            // Deactivate child instance if needed
            if(considersLeverBehaviour){
                // Checks are independent: any considered setting whose value differs from the
                // required one deactivates the object, and unconsidered settings are ignored; e.g.
                // considersDevice with needsOculus true hides it when useOculus is false.
                if(VersionControlScript.useLeversOnGaze != needsLeverOnGaze)
                    gameObject.SetActive(false);
            }
            if(considersDevice){
                if(VersionControlScript.useOculus != needsOculus)
                    gameObject.SetActive(false);
            }
            if(considersCables){
                if(VersionControlScript.useCables != needsCables)
                    gameObject.SetActive(false);
            }
        }
}
