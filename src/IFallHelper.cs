/*
 * Abstracts the geometry of falling items: position checks and snapping, per-step fall positions
 * toward a target, end-of-fall detection, clip values, and finding the first existing cell below a
 * given one in a jagged cell grid.
 */
using UnityEngine;

namespace IxroLia
{
    public interface IFallHelper
    {
        Cell FindFirstExistingBottomCell(Cell[][] cells, Cell cell);
        void SetFillings();
        void Init();
        bool IsPosSuit(float x, float y);
        Vector3 GetSuitPos(Vector3 pos);
        Vector3 GetDefaultPos(Vector3 pos);
        Vector3 GetDefaultFillingPos(Vector3 pos);
        bool IsXFaller();
        void FixFallEndIndex(Item item, Cell cell);
        Vector3 GetFallPos(Vector3 pos, float speed);
        bool IsFallEnd(Vector3 pos, Vector3 target);
        int GetClipType();
        float GetClipValue(Vector3 pos);
    }
}
