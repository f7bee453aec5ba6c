/*
 * Holds one global A/B mode. The mode is chosen from the parity of a user id, or flipped with
 * ChangeMode.
 */
namespace IxroLia
{
    public class ABModeManager
    {
        public static ABMode CurMode =  ABMode.A;

        public static void SetModeByUserId(string userId)
        {
            long id;
            long.TryParse(userId, out id);
            // Odd ids give A. An id that does not parse stays 0 and gives B, and so does a
            // negative odd id, because its remainder is -1.
            CurMode =  (id % 2 == 1) ? ABMode.A : ABMode.B;
        }

        public static void ChangeMode()
        {
            CurMode = (CurMode == ABMode.A) ? ABMode.B : ABMode.A;
        }
    }
}
