/*
 * Holds what is tied to one sent command: OsmResponseActions carries an opaque Data object,
 * success and error delegates that receive the reply message and that Data, and a list of
 * OsmResponseStatus entries recorded per response. Answered and AllActionsDone are derived only
 * from that list.
 */
using System;
using System.Collections.Generic;

namespace Application.Core.Services.OsmCommandClient
{
    public class OsmResponseActions
    {
        public OsmResponseActions()
        {
            Data = null;
            // Both delegates default to no-ops, so a caller may set only the one it needs and
            // either can be invoked without a null check.
            OnSuccess = (OsmMessage msg, Object data) => { };
            OnError = (OsmMessage msg, Object data) => { };
            Responses = new List<OsmResponseStatus>();
        }
        public Object Data { get; set; }

        public Action<OsmMessage, Object> OnSuccess;
        public Action<OsmMessage, Object> OnError;

        public List<OsmResponseStatus> Responses { get; set; }

        public bool Answered
        {
            get
            {
                return Responses.Count > 0;
            }
        }

        public bool AllActionsDone
        {
            get
            {
                // False when no response is recorded; otherwise true only if every entry has
                // actionDone set, e.g. entries true and false give false.
                bool actionsDone = false;
                if (Responses.Count > 0)
                {
                    actionsDone = true; //Seems that ALL actions are done, until some of them is found not done
                    foreach (OsmResponseStatus resp in Responses)
                    {
                        if (!resp.actionDone)
                        {
                            actionsDone = false;
                            break;
                        }
                    }
                }
                return actionsDone;
            }
        }
    }


    public class OsmResponseStatus
    {
        public OsmResponseStatus()
        {
            actionDone = false;
            result = OsmALCommandResult.None;
            msg = null;
        }
        public bool actionDone;
        public OsmALCommandResult result;
        public OsmMessage msg;
    }

}
