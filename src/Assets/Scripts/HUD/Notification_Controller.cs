/*
 * Keeps a shared list of notices, each a title and a description. AddNotice logs a notice and
 * appends it to the end. GetLastNotice removes and returns the newest one, so the list is used
 * last-in, first-out rather than as a queue.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NotificationController
{

    public static List<Notice> noticeQueue = new List<Notice>();

    public static void AddNotice(string title, string description)
    {
        Notice notice = new Notice();
        notice.title = title;
        notice.description = description;
        Debug.Log("------ADDING NOTICE TO QUEUE------");
        Debug.Log(title + " : " + description);
        noticeQueue.Add(notice);
    }

    public static Notice GetLastNotice()
    {
        // The list must not be empty: with zero notices the index is -1 and the lookup throws
        // ArgumentOutOfRangeException.
        Notice notice = noticeQueue[noticeQueue.Count - 1];
        noticeQueue.RemoveAt(noticeQueue.Count - 1);
        return notice;
    }
}

public class Notice
{
    public string title;
    public string description;

    public Notice() { }
}
