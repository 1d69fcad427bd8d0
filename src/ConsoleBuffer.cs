/*
 * Fixed-size ring buffer that keeps the newest items and overwrites the oldest once full. start
 * and end index the oldest and newest slots, and both are -1 when the buffer is empty. Peek reads
 * backward from the newest item, and Pop removes the newest. Reads from an empty buffer, or past
 * the stored range, return emptyValue.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * ConsoleBuffer.cs
 * =====================
 *
 * This is a ring buffer  
 *
 * 자주 쓰이는 메모리 영역(ConsoleText 등)을 이 링버퍼를 통해 쓰기/읽기
 * 
 */

public class ConsoleBuffer<T>
{
    // Ring Buffer
    private int bufferLineCount;
    private int start;
    private int end;
    private List<T> lines;

    private readonly T emptyValue;

    private ConsoleBuffer() { }

    public ConsoleBuffer(int maxLineCount, T emptyValue = default(T))
    {
        lines = new List<T>(maxLineCount);

        this.emptyValue = emptyValue;
        for (int i = 0; i < maxLineCount; i++)
        {
            lines.Add(emptyValue);
        }

        bufferLineCount = maxLineCount;
        start = end = -1;
    }

    public int GetCount()
    {
        if (end == -1)
        {
            return 0;
        }
        else if (start > end)
        {
            // For a wrapped buffer with capacity 5, start 3 and end 1, this gives (1+1)+(5-3)=4
            // items, held in slots 3, 4, 0 and 1.
            return (end + 1) + (bufferLineCount - start);
        }
        return end - start + 1;
    }

    /// <summary>
    /// Index 0 is the newest item.
    /// </summary>
    public T Peek(int index)
    {
        if (end == -1)
        {
            return emptyValue;
        }
        else if (start <= end)
        {
            if ((end - index) >= start)
            {
                return lines[end - index];
            }
        }
        else
        {
            if ((end - index) >= 0)
            {
                return lines[end - index];
            }
            // With capacity 5, start 3, end 1 and index 3: end-index is -2, so the slot is 5-2=3.
            // That is not below start, so lines[3], the oldest item, is returned.
            if ((bufferLineCount + (end - index)) >= start)
            {
                return lines[bufferLineCount + (end - index)];
            }
        }

        return emptyValue;
    }

    public T Pop()
    {
        if (end == -1)
        {
            return emptyValue;
        }

        int e = end;

        if (start <= end)
        {
            if (start == end)
            {
                end = -1;
            }
            else
            {
                end--;
            }
        }
        else if (end > 0)
        {
            end--;
        }
        else if (bufferLineCount - 1 >= start)
        {
            // When end sits at slot 0 and the buffer has wrapped, end moves back to the last slot.
            end = bufferLineCount - 1;
        }
        else
        {
            end = -1;
        }

        return lines[e];
    }

    public void Add(T text)
    {
        if (end == -1)
        {
            start = end = 0;
            lines[end] = text;
        }
        else
        {
            end = (end + 1) % bufferLineCount;
            lines[end] = text;

            // When end catches up with start, the buffer is full; the oldest slot has just been
            // overwritten, so start moves forward one.
            if (end == start)
            {
                start = (start + 1) % bufferLineCount;
            }
        }
    }

    public void Clear()
    {
        for (int i = 0; i < bufferLineCount; i++)
        {
            lines[i] = emptyValue;
        }
        start = end = -1;
    }
}
