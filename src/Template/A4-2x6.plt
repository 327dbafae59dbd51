[Data]
Version=1.0.0.0

[Catalog]
SheetType=A4
OrderCode=PL-A4-12
ProductNumber=PL-212
Price=500
Comment1=A4 12面 (2列×6行)
Comment2=ラベル 86.4×42.3mm
Comment3=

[Printer]
PrintPositionLeft=0
PrintPositionTop=0

[Sheet]
SheetWidth=210
SheetHeight=297
SheetMarginLeft=18.6
SheetMarginTop=21.5

[Label]
LabelWidth=86.4
LabelHeight=42.3
LabelSpaceWidth=0
LabelSpaceHeight=0
LabelCols=2
LabelRows=6
LabelMarginLeftRight=2
LabelMarginTopBottom=2
LabelShape=S
