/*
 * Maps each GameSound enum value to an audio clip by its position in the list. UpdateEnum grows
 * and renames the list to follow the enum's names. GetValueFor reads a clip by casting the enum to
 * its integer index. Both rely on the enum's values running 0, 1, 2 and so on in declaration
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Audio
{
    public class EnumToClip : MonoBehaviour
    {
        [Serializable]
        public class NameAndClip
        {
            public string name;
            public AudioClip clip;
        }

        public List<NameAndClip> pairs = new List<NameAndClip>();

        private Type GetEnumType()
        {
            return typeof(GameSound);
        }

        public void UpdateEnum()
        {
            //getting enum type
            Type type = GetEnumType();

            //getting all names with type of GameSound
            string[] names = Enum.GetNames(type);

            if (names != null && names.Length > 0)
            {
                //updating enums if there are some
                for (int i = 0; i < names.Length; i++)
                {
                    // Appends an entry only when the list is shorter than the enum. Existing
                    // entries keep their clip and are just renamed. Entries beyond the enum's
                    // length are left in place.
                    if (i == pairs.Count)
                    {
                        pairs.Add(new NameAndClip { name = names[i], clip = null });
                    }
                    else
                    {
                        pairs[i].name = names[i];
                    }
                }
            }
        }

        // returning proper audio clip for GameSound enum value
        public AudioClip GetValueFor(GameSound gameSound)
        {
            int index = (int) gameSound;
            // With two pairs, value 3 logs a warning and returns null.
            if (index < 0 || index >= pairs.Count)
            {
                Debug.LogWarning("Invalid enum value key in " + GetType() + "!");
                return null;
            }

            return pairs[index].clip;
        }
    }
}
