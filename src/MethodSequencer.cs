/*
 * Queues actions and notification strings, each with its own delay, and plays them in order from a
 * coroutine run on a MonoBehaviour the caller supplies. Each step waits its delay after the
 * previous step finishes, then either invokes its action or posts its notification through
 * MVCApplication. The queue is cleared when the run ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityCoroutine = System.Collections.IEnumerator;
public class MethodSequencer
{

	/// <summary>
	/// A step carries an action or a notification; if both were set, only the action would run.
	/// </summary>
	protected class SequenceMember{
		public System.Action action;
		public float delay;
        public string notification;
	}

	private List<SequenceMember> sequenceMemberList = new List<SequenceMember>(); 
	public System.Action OnSequenceEnd;


	public void AddToQueue( System.Action action , float delay = 0 )
	{
		
		SequenceMember sequenceMember = new SequenceMember();
		sequenceMember.action = action;
        sequenceMember.delay = delay;

		sequenceMemberList.Add(sequenceMember);

	}

    public void AddNotificationToQueue( string notification , float delay = 0 )
    {
        SequenceMember sequenceMember = new SequenceMember();
        sequenceMember.notification = notification;
        sequenceMember.delay = delay;
        
        sequenceMemberList.Add(sequenceMember);
        
    }
	
	public void StartSequence( MonoBehaviour mono )
	{
		
		
		mono.StartCoroutine(SequenceCall ());
		
	}
	
	public UnityCoroutine SequenceCall()
	{
		
		// The length is read once, so steps added while the run is going are not played, and the
		// Clear at the end removes them as well.
		int length = sequenceMemberList.Count;
		
		for ( int i = 0 ; i < length ; i++)
		{
			
			
			// Delays add up: steps with delays 1 and 2 fire about 1 s and 3 s after the start.
			yield return new WaitForSeconds(sequenceMemberList[i].delay);

            if(sequenceMemberList[i].action != null)
			    sequenceMemberList [i].action.Invoke ();
            else if(sequenceMemberList[i].notification != null)
            {
                MVCApplication.instance.InGamePlayNotify(sequenceMemberList[i].notification);
            }
			
			
		}
		
		sequenceMemberList.Clear();
		
	}


    
}
