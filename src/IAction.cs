/*
 * Movement contract: start at a point, yield Vector2 per move, finish, clone.
 */
using UnityEngine;


public interface IAction
{
   void init(Vector2 p);

   Vector2 move(float speed);

   bool isFinished();

   IAction clone();

}
