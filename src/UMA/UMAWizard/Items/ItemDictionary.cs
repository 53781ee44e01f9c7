using UnityEngine;
using System.Collections.Generic;

namespace UMA.UMAWizard.Items
{
    /// <summary>
    /// Class which holds metada for assembling GameObjects on a body
    /// Information can be used to automate dressing up an avatar
    /// For example putting-on a sword on character's back
    /// Or a sword in character's hands
    /// </summary>

    [System.Serializable]
    public class ItemDictionary : MonoBehaviour
    {
        // object name defined in the Asset Bundle
        public List<string> objectName;
        // tag which identifies GameObject as an item type, to be added to body
        public List<string> objectType;
        // tag which can be used in your code as gameplay element, for example it could be a weight
        public List<float> objectWeight;

        /// <summary>
        /// The three lists are parallel: index i in each describes the same object, so they always
        /// grow together.
        /// </summary>
        public void AddToTagList(string objname,string objtype,float objweight)
        {
            // Only objectName is checked; the other two lists are assumed to be created alongside
            // it.
            if (objectName == null)
            {
                objectName = new List<string>(); 
                objectType = new List<string>();
                objectWeight = new List<float>();

            }
            objectName.Add(objname);
            objectType.Add(objtype);
            objectWeight.Add(objweight);
        }

    }
}
