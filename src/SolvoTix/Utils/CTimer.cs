/*
 * Runs registered callbacks once per frame from a persistent singleton and tracks a real-time
 * frame delta multiplied by a scale. AddUpdateEvent and RemoveUpdateEvent only queue changes.
 * Update merges pending additions, invokes each live callback not queued for removal, then drops
 * the removed ones. Callbacks can therefore register or unregister others without changing the
 * dictionary while it is being enumerated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

namespace SolvoTix
{
    
    [CSingleton(dontDestroyOnLoad:true)]
    public class CTimer : CSingleton<CTimer>
    {
        /// <summary>
        /// Static, so ids stay unique across every instance; each AddUpdateEvent takes the current
        /// value and then increments it.
        /// </summary>
        private static int updateEventsCounter = 0;
        
        protected override void Init()
        {
            this.isFirstFrame = true;
        }

        private Dictionary<int, Action> updateEvents = new Dictionary<int, Action>();
        private Dictionary<int, Action> eventsAdd = new Dictionary<int, Action>();
        private List<int> eventsRemove = new List<int>();

        private float timeAtLastFrame;
        private float timeScale = 1.0f;
        private bool isFirstFrame = true;

        public float deltaTime { get; private set; }
        private void Update()
        {
            float unscaledDeltaTime = Time.realtimeSinceStartup;

            // Example: previous frame at 10.00 s, now 10.02 s, scale 1 gives 0.02; the first frame
            // is forced to 0 because timeAtLastFrame starts at 0 and would otherwise yield the
            // whole time since startup.
            this.deltaTime = (unscaledDeltaTime - timeAtLastFrame)* this.timeScale;
            if( this.isFirstFrame )
            {
                this.deltaTime = 0;
                this.isFirstFrame = false;
            }

            timeAtLastFrame = unscaledDeltaTime;

            if( eventsAdd.Count > 0)
            {
                foreach (var ev in eventsAdd)
                {
                    updateEvents.Add(ev.Key, ev.Value);   
                }
                eventsAdd.Clear();
            }

            foreach (var updateAction in updateEvents)
            {
                // Callbacks queued for removal are skipped at once, though they leave the
                // dictionary only after this loop finishes.
                if( !eventsRemove.Contains(updateAction.Key) )
                {
                    updateAction.Value.Invoke();
                }
            }
            
            if( eventsRemove.Count > 0 )
            {
                foreach (var r in eventsRemove)
                {
                    if( updateEvents.ContainsKey(r))
                    {
                        updateEvents.Remove(r);
                    }
                }
                eventsRemove.Clear();
            }
            
        }

        public int AddUpdateEvent(Action pAction)
        {
            int eventKey = updateEventsCounter;
            // Queued only, so the action first runs on the next Update and ContainsEvent returns
            // false until then.
            this.eventsAdd.Add(updateEventsCounter,pAction);
            updateEventsCounter++;
            return eventKey;
        }

        public void RemoveUpdateEvent(int pID)
        {
            eventsRemove.Add(pID);
        }

        public bool ContainsEvent(int pID)
        {
            return this.updateEvents.ContainsKey(pID);
        }
    }
    
    
    public class CStructTimerEvent
    {
        private float time;
    }
}
