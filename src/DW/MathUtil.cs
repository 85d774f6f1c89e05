/*
 * Random helpers built on UnityEngine.Random, for inclusive ranges and for drawing list elements.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DW
{
    /// <summary>
    /// 随机数工具
    /// </summary>
    public class MathUtil
    {
        /// <summary>
        /// min到max的随机整数，两端都包含
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            // Unity's integer Range excludes max, so max + 1 makes it inclusive: (1, 3) gives 1, 2
            // or 3.
            return Random.Range(min, max + 1);
        }

        /// <summary>
        /// 从list中随机取出一个元素，list为空时返回默认值
        /// </summary>
        public static T randomRemove<T>(List<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }
            int index = Random.Range(0, list.Count);
            T item = list[index];
            // Removing the element means repeated calls draw without repeats until the list is
            // empty.
            list.RemoveAt(index);
            return item;
        }

        /// <summary>
        /// 随机返回list中的一个元素，并把current放到它的位置
        /// </summary>
        public static T randomExchange<T>(List<T> list, T current)
        {
            int index = Random.Range(0, list.Count);
            T item = list[index];
            // The list keeps its length, with current taking the drawn element's slot.
            list[index] = current;
            return item;
        }
    }
}
