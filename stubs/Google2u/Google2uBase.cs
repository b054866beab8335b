// Stand-in for the Google2u runtime (namespace Google2u): the base types the generated sheet databases build on.
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public abstract class Google2uComponentBase : MonoBehaviour
    {
        public abstract void AddRowGeneric(List<string> input);
        public abstract void Clear();
    }

    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow(string in_RowString);
    }

    public interface IGoogle2uRow
    {
        string GetStringDataByIndex(int index);
        string GetStringData(string colID);
        int Length { get; }
        string this[int i] { get; }
    }
}
