using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
	/*base class that specifies the methods that SolarSystems should have*/
	public class SolarSystem
	{
		//background for all systems
		protected UWB_PrimitiveRectangle mBackground;

		/// <summary>
		/// mSolar is never set by either constructor here, so update, interactAll, getScene and
		/// draw need a subclass to assign it first.
		/// </summary>
		protected Planet mSolar;

		protected UWB_BoundingBox mWorldBounds;
		protected bool mIsWrap;

        /*solar system stage based on time*/
        protected int mCollapseStep;
        protected float mSunStage;
        protected float mSunStageFactor;

        /*empty constructor*/
		public SolarSystem()
		{
		}

		/*constructor takes a bounds, and sets the world with it*/
		public SolarSystem(UWB_BoundingBox bounds)
		{
			mWorldBounds = bounds;
			mBackground = new UWB_PrimitiveRectangle();

			//background needs to take up the world
            mBackground.setCorners(mWorldBounds.getMin(), mWorldBounds.getMax());
			mBackground.enableTexturing(true);

		}

		/*checks the location of a point, and returns the point based on wrapping
		 * (default returns the zero vector)*/
		public virtual Vector3 checkLocation(Vector3 loc)
		{
			// This default gives the origin for any point, so a system that wraps has to override
			// it.
			return Vector3.Zero;
		}

		/*solar updates*/
		public virtual void update(float elapsedSeconds)
		{
			mSolar.update(elapsedSeconds);
		}

        public virtual void setStage(bool stage)
        {

        }

        /*calls the interact with all method of the contained planet*/
		public void interactAll(UWB_PrimitiveList freeParticles, UWB_PrimitiveList missiles, UWB_Array<StarShip> AIList, StarShip player1, float elapsedSeconds)
		{
			UWB_XNADrawHelper drawHelper = new UWB_XNADrawHelper();
			// A fresh identity transform means the planet's interactions begin from world
			// coordinates.
			drawHelper.initializeModelTransform();

			mSolar.interactAll(drawHelper, freeParticles, missiles, AIList, player1, elapsedSeconds);
		}
        
        /*applies gravitational force onto the players ship (default does nothing)*/
		public virtual void gravityOnShip(StarShip mPlayer1, UWB_XNADrawHelper mDrawHelper, float elapsed_seconds)
        {

        }

        /*asks star to apply maximum gravity to the players ship when they are in the corona*/
        public virtual void shipIntersect(StarShip mPlayer1, UWB_XNADrawHelper mDrawHelper)
        {

        }

        /*returns the scene of the solar system*/
		public virtual UWB_SceneNode getScene()
		{
			return mSolar;
		}

        /*draws the background and the planet inside of the solar system*/
		public virtual void draw( eLevelofDetail lod, UWB_XNADrawHelper drawhelper)
        {
			// The background is drawn first so the central body appears on top of it.
			mBackground.draw(lod, drawhelper);
            mSolar.draw(lod, drawhelper);
		}

        /*returns if the solar system wraps in the x direction*/
        public virtual Boolean isWrapX()
        {
            // The base class reports x wrapping as on even though checkLocation does no wrapping
            // here.
            return true;
        }

        /*returns the starting locations (default four zero vectors)*/
        public virtual Vector3[] getStartingLocations()
        {
            // The array holds four Vector3 values that all start at zero.
            Vector3[] locations = new Vector3[4];
            return locations;
        }

        /*returns the starting location of player 1 (default the origin)*/
        public virtual Vector3 getPlayer1Start()
        {
            return Vector3.Zero;
        }

        /*returns the bounding sphere of the solar system (default a tiny sphere at the origin)*/
        public virtual UWB_BoundingSphere getBoundingSphere()
        {
            UWB_BoundingSphere sphere = new UWB_BoundingSphere(Vector3.Zero, 0.1f);
            return sphere;
        }

	}
}
