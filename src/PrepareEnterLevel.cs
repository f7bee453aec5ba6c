/*
 * Holds two public integer fields, m_Index and m_Level, with no behavior.
 */
namespace IxroLia
{
    public class PrepareEnterLevel
    {
        public int m_Index;
        public int m_Level;
    }
}
