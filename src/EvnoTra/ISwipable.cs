/*
 * Receivers of the four swipe directions, with one method for each direction.
 */
namespace EvnoTra
{
    public interface ISwipable 
    {
        void SwipeLeft();
        void SwipeRight();
        void SwipeDown();
        void SwipeUp();
    }
}
