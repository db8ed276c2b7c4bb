/*
 * Serves fake message threads and messages, shaped like paged server replies. The first GetThreads
 * call generates 30 to 99 threads, each with 30 to 99 messages. These are cached in static fields
 * shared by every instance, and GetMessages and DeleteMessage work on that cache. Each paged
 * result is an ArrayList of [pagesCount, page, items].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Bogus;
using Bogus.DataSets;


public class DebugMessageThreadData
{
	private static List<ThreadDTO> m_threads;
	private static Dictionary<string, List<MessageDTO>> m_threadsMessagesDict = new Dictionary<string, List<MessageDTO>>();

	
	public ArrayList GetThreads(int page = 1)
    {
		int threadsPerPage = 7;
		if (page < 1) page = 1;

		// Unity's integer Random.Range excludes its upper bound, which gives 30 to 99. Each
		// generated thread gets a distinct index-based id, which Add requires because it rejects a
		// duplicate key.
		if(m_threads == null)
        {
			m_threads = GenerateFakeThreads(UnityEngine.Random.Range(30,100));

			for (int i = 0; i < m_threads.Count; i++)
            {
				m_threadsMessagesDict.Add(m_threads[i].id, GenerateFakeMessages(UnityEngine.Random.Range(30, 100)));
			}
        }
		
		// With 30 threads and 7 per page, pagesCount is 30 / 7 + 1 = 5. Page 5 starts at index 28,
		// and since 28 + 7 = 35 exceeds 30, count is 30 % 7 = 2.
		int pagesCount = (m_threads.Count / threadsPerPage) + 1;
		int firstIndex = (page - 1) * threadsPerPage;
		int count = (firstIndex + threadsPerPage) > m_threads.Count ? m_threads.Count % threadsPerPage : threadsPerPage;

		ArrayList result = new ArrayList();
		result.Add(pagesCount);
		result.Add(page);
		result.Add(m_threads.GetRange(firstIndex, count));
		return result;
	}

	/// <summary>
	/// Removes the thread with this id and its messages. It returns false only while nothing has
	/// been generated; otherwise it returns true even when no thread matches.
	/// </summary>
	public bool DeleteMessage(string id)
    {
		if (m_threads != null)
		{
			for (int i = 0; i < m_threads.Count; i++)
			{
				if(m_threads[i].id == id) m_threads.RemoveAt(i);
			}

			if (m_threadsMessagesDict.ContainsKey(id)) m_threadsMessagesDict.Remove(id);

			return true;
		}

		return false;
	}

    public ArrayList GetMessages(string id, int page = 1)
    {
        int messagesPerPage = 10;
        if (page < 1) page = 1;
		
        // The id must belong to a generated thread, or the dictionary lookup throws
        // KeyNotFoundException.
        List<MessageDTO> list = m_threadsMessagesDict[id];
        int pagesCount = (list.Count / messagesPerPage) + 1;
        int firstIndex = (page - 1) * messagesPerPage;
        // With 45 messages, page 5 starts at index 40 and takes 45 % 10 = 5 items.
        int count = (firstIndex + messagesPerPage) > list.Count ? list.Count % messagesPerPage : messagesPerPage;

        ArrayList result = new ArrayList();
        result.Add(pagesCount);
        result.Add(page);
        result.Add(list.GetRange(firstIndex, count));
        return result;
    }

    /// <summary>
    /// Builds message objects with Bogus. hasBeenRead is picked from true, true, false, so about
    /// two in three are marked read. Dates fall within the past year.
    /// </summary>
    public List<MessageDTO> GenerateFakeMessages(int number = 1)
    {
        return new Faker<MessageDTO>()
            .RuleFor(bp => bp.id, f => f.IndexFaker.ToString())
            .RuleFor(bp => bp.hasBeenRead, f => f.PickRandomParam(true, true, false))
            .RuleFor(bp => bp.title, f => f.Lorem.Sentence(1))
            .RuleFor(bp => bp.receiver, f => f.Name.FirstName())
            .RuleFor(bp => bp.sender, f => f.Name.FirstName())
            .RuleFor(bp => bp.content, f => f.Lorem.Paragraphs(1, "\n\n"))
            .RuleFor(bp => bp.receivedDate, f => f.Date.Past(1))
            .Generate(number);
    }

    public List<ThreadDTO> GenerateFakeThreads(int number = 1)
    {
        return new Faker<ThreadDTO>()
            .RuleFor(bp => bp.id, f => f.IndexFaker.ToString())
            .RuleFor(bp => bp.hasBeenRead, f => f.PickRandomParam(true, true, false))
            .RuleFor(bp => bp.title, f => f.Lorem.Sentence(1))
            .RuleFor(bp => bp.receivedDate, f => f.Date.Past(1))
            .Generate(number);
    }
}
