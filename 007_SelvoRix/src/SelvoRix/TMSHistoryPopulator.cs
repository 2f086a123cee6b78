/*
 * Loads recent text-message history from the database into a TMSHistory. PopulateTMSHistory builds
 * a descending query over TextHistoryEventV2 records, running from midnight thirty days back up to
 * now, and starts it. When the query completes, result_OnQueryComplete reads the records page by
 * page, keeps the newest 1000, reverses them into oldest-first order, marks each one as Sent and
 * hands them to history.AddOrUpdate. The history is therefore filled when the completion event
 * fires, not when PopulateTMSHistory returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMSBackend;
using TurboVUi;
using DBManagerLib;
using DispatchCore.UserManager;

namespace SelvoRix
{
    public class TMSHistoryPopulator
    {
        const int MaxDaysToQuery = 30; //Query the last 30 days of text history from the database
        const int MaxItemsToQuery = 1000; //Query a maximum of 1000 texts from the database

        private readonly DBManager dbManager;
        private readonly TMSHistory history;
        private readonly DispatchSubscriberList subscriberList;

        public TMSHistoryPopulator(DBManager dbManager, TMSHistory history, DispatchSubscriberList subscriberList)
        {
            if (dbManager == null) throw new ArgumentNullException("dbManager");
            this.dbManager = dbManager;
            this.history = history;
            this.subscriberList = subscriberList;
        }

        /// <summary>
        /// This function queries the tms.txthistoryevent and populates the TMSHistory.
        /// </summary>
        public void PopulateTMSHistory()
        {
            DateTime endTime = DateTime.UtcNow;
            // Date truncates to midnight, so the window can be up to a day longer than 30 days; at
            // 14:00 now it spans 30 days and 14 hours.
            DateTime startTime = endTime.AddDays(-MaxDaysToQuery).Date;
            SQLiteDatabaseQuery query = new SQLiteDatabaseQuery(startTime, endTime, true, false,
                new string[] {}, new Type[] {typeof(TextHistoryEventV2)}, 
                OrderType.DESCENDING);

            var result = dbManager.QueryDatabase(query);
            // The handler is attached before Start, so a completion raised during Start still
            // reaches it.
            result.OnQueryComplete += new QueryComplete(result_OnQueryComplete);
            result.Start();
        }

        void result_OnQueryComplete(DatabaseQueryResult result)
        {
            // The results arrive newest first, so Take keeps the newest 1000 and Reverse puts them
            // back in oldest-first order; because the page reader is lazy, it stops reading pages
            // once 1000 records have been taken.
            ITextMessage[] texts = GetTextMessagesFromResults(result).Take(MaxItemsToQuery)
                                                                     .Reverse()
                                                                     .ToArray();

            // Every loaded text gets the status Sent, whatever status it actually had.
            TextMessageWithStatus[] stats = texts.Select((s) => new TextMessageWithStatus(s, TextMessageStatus.Sent))
                                                 .ToArray();

            history.AddOrUpdate(stats);
        }

        /// <summary>
        /// This function gets the text messages from the QueryResults, and returns them as ITextMessage objects.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        IEnumerable<ITextMessage> GetTextMessagesFromResults(DatabaseQueryResult result)
        {
            for (int page = 1; page <= result.PageCount; page++)
            {
                DatabasePageInfo pageInfo = result.GetPage(page);
                List<DBObject> pageData = pageInfo.Records;
                for (int i = 0; i < pageData.Count; i++)
                {
                    DBObject obj = pageData[i];
                    TextHistoryEventV2 message = obj.Data as TextHistoryEventV2;
                    TextMessageImpl text = new TextMessageImpl(subscriberList, message.text, message.toUser, message.user, false);
                    // The stored event has only one timestamp, so it is used as both the sent time
                    // and the creation time.
                    text.SentTimestamp = message.timestamp;
                    text.CreationTimestamp = message.timestamp;
                    yield return text;
                }
            }
        }
    }
}
